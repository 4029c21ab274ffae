/*
 * A plain CLR column description, not a dependency object, holding a width and a flexible-width
 * flag. It raises GeometryChanged whenever the width is assigned.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class DynamicColumn
    {
        EventHandler _geometryChanged;

        public event EventHandler GeometryChanged
        {
            add
            {
                _geometryChanged += value;
            }
            remove
            {
                _geometryChanged -= value;
            }
        }

        #region Width
        private double _width;

        /// <summary>
        /// Markup values parse through PrintableLengthConverter. Localizability marks the value as
        /// not for translation.
        /// </summary>
        [TypeConverter(typeof(PrintableLengthConverter))]
        [Localizability(LocalizationCategory.None, Readability = Readability.Unreadable)]
        public double Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
                // Raised on every assignment, even when the new value equals the old one, with
                // null event args. DynamicColumnCollection relays it.
                if (_geometryChanged != null)
                    _geometryChanged(this, null);
            }
        }
        public double PrintableWidth
        {
            get
            {
                return LengthUnitHelper.WpfPixelsToPdfPixels(Width);
            }
        }
        #endregion

        #region FlexibleWidth
        private bool _flexibleWidth;

        public bool FlexibleWidth
        {
            get
            {
                return _flexibleWidth;
            }
            set
            {
                // Setting FlexibleWidth raises no GeometryChanged.
                _flexibleWidth = value;
            }
        }
        #endregion

    }
}
