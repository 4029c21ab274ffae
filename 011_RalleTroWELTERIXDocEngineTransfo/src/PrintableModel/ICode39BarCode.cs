namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
    /// <summary>
    /// Marks a Code 39 barcode; PrintableDocumentBuilder picks the code type by it.
    /// </summary>
    public interface ICode39BarCode : IEanBarCode
    {
    }
}
