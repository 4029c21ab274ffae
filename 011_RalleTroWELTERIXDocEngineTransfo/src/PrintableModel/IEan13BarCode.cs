namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    /// <summary>
    /// Marks a EAN-13 barcode; PrintableDocumentBuilder picks the code type by it.
    /// </summary>
    public interface IEan13BarCode : IEanBarCode
    {
    }
}
