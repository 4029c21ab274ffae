namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    /// <summary>
    /// Marks a EAN-8 barcode; PrintableDocumentBuilder picks the code type by it.
    /// </summary>
    public interface IEan8BarCode : IEanBarCode
    {
    }
}
