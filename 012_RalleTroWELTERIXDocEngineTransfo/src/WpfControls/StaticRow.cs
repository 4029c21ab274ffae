/*
 * Describes one table row as a height in WPF units, with PrintableHeight giving the PDF-unit
 * value. FlexibleHeight and RepeatRowOnAdditionalPage are plain flags. Only assigning Height
 * raises GeometryChanged; changing either flag notifies no one.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class StaticRow
    {
        [LocalizabilityAttribute(LocalizationCategory.None, Readability = Readability.Unreadable)]
        [TypeConverterAttribute(typeof(PrintableLengthConverter))]
        public double Height
        {
            get { return _height; }
            // Fires on every set, equal value or not, so each assignment rebuilds the owning
            // table's grid once the row is in its Rows.
            set
            {
                _height = value;
                if (GeometryChanged != null)
                {
                    GeometryChanged(this, null);
                }
            }
        }

        /// <summary>
        /// Recomputed from Height on each read, so it follows later height changes.
        /// </summary>
        public double PrintableHeight { get { return LengthUnitHelper.WpfPixelsToPdfPixels(this.Height); } }

        public bool FlexibleHeight
        {
            get { return _flexibleHeight; }
            set { _flexibleHeight = value; }
        }
        public bool RepeatRowOnAdditionalPage
        {
            get { return _repeatRowOnAdditionalPage; }
            set { _repeatRowOnAdditionalPage = value; }
        }

        #region private member fields
        private double _height;
        private bool _flexibleHeight;
        private bool _repeatRowOnAdditionalPage;
        #endregion


        public event EventHandler GeometryChanged;

    }
}
