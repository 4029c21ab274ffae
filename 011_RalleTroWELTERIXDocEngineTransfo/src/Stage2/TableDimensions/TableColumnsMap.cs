/*
 * Extends the per-column modification values with a flag saying whether the font must change and
 * the amount of that font change.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions
{
    internal class TableColumnsMap : TableMapBase
    {
        private bool _fontMustBeChanged;
        private double _fontModificationValue;

        internal bool FontMustBeChanged
        {
            get { return _fontMustBeChanged; }
            set
            {
                _fontMustBeChanged = value;
            }
        }

        internal double FontModificationValue
        {
            get { return _fontModificationValue; }
            set { _fontModificationValue = value; }
        }
    }
}
