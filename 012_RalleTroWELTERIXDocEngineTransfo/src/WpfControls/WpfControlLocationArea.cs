using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Представляет область расположения control-a
    /// </summary>
    public class WpfControlLocationArea
    {

        /// <summary>
        /// The default area starts 0.5 cm from the left and 0.5 cm from the top. Values are kept in
        /// WPF units.
        /// </summary>
        private Point _location = new Point(LengthUnitHelper.StringToWpfPixels("0.5cm"), LengthUnitHelper.StringToWpfPixels("0.5cm"));
        /// <summary>
        /// Указывает положение control-a на странице
        /// </summary>
        public Point Location
        {
            get { return this._location; }
        }
        /// <summary>
        /// There are no setters, so every instance covers the same 21 cm by 27 cm area.
        /// </summary>
        private Size _size = new Size(LengthUnitHelper.StringToWpfPixels("21cm"), LengthUnitHelper.StringToWpfPixels("27.0cm"));
        /// <summary>
        /// Указывает размер control-a
        /// </summary>
        public Size Size
        {
            get { return this._size; }
        }
        /// <summary>
        /// Возвращает максимальное пространственное положение по X
        /// </summary>
        public double MaxXCoord
        {
            // Adds before converting. For the defaults, this is 0.5 cm + 21 cm = 21.5 cm in PDF
            // units.
            get { return LengthUnitHelper.WpfPixelsToPdfPixels(this.Location.X + this.Size.Width); }
        }

        /// <summary>
        /// Возвращает максимальное пространственное положение по Y
        /// </summary>
        public double MaxYCoord
        {
            // For the defaults, this is 0.5 cm + 27 cm = 27.5 cm in PDF units.
            get { return LengthUnitHelper.WpfPixelsToPdfPixels(this.Location.Y + this.Size.Height); }
        }

        /// <summary>
        /// Возвращает минимальное пространственное положение по X
        /// </summary>
        public double MinXCoord
        {
            get { return LengthUnitHelper.WpfPixelsToPdfPixels(this.Location.X); }
        }

        /// <summary>
        /// Возвращает минимальное пространственное положение по Y
        /// </summary>
        public double MinYCoord
        {
            get { return LengthUnitHelper.WpfPixelsToPdfPixels(this.Location.Y); }
        }

    }
}
