/*
 * The kinds of table row; Dynamic is the zero, default value.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicTable
{
    internal enum RowType
    {
        Dynamic,
        Header,
        Footer
    }
}
