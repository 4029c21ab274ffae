/*
 * Describes one table column as a width in WPF units, with PrintableWidth giving the PDF-unit
 * value. The FlexibleWidth flag is stored as plain data, and changing it raises no event.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class StaticColumn
    {
        [LocalizabilityAttribute(LocalizationCategory.None, Readability = Readability.Unreadable)]
        [TypeConverterAttribute(typeof(PrintableLengthConverter))]
        public double Width
        {
            get { return _width; }
            // Raises GeometryChanged on every assignment, even when the value is unchanged. Once
            // the column is in a table's Columns, each assignment therefore leads to a full grid
            // rebuild.
            set
            {
                _width = value;
                if (GeometryChanged != null)
                {
                    GeometryChanged(this, null);
                }
            }
        }
        /// <summary>
        /// Converted from Width on each read, so it always follows the current width.
        /// </summary>
        public double PrintableWidth { get { return LengthUnitHelper.WpfPixelsToPdfPixels(this.Width); } }

        public bool FlexibleWidth
        {
            get { return _flexibleWidth; }
            set { _flexibleWidth = value; }
        }

        #region private member fields
        private double _width;
        private bool _flexibleWidth;
        #endregion

        public event EventHandler GeometryChanged;
    }
}
