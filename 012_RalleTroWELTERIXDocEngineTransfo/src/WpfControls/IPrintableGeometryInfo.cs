using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{

    /// <summary>
    /// Представляет информацию о параметрах геометрического расположения control-a.
    /// </summary>
    public interface IPrintableGeometryInfo
    {
        /// <summary>
        /// Возвращает размер control-а в системе координат файла.
        /// </summary>
        Size PrintableSize
        {
            // In file coordinates, not in WPF units.
            get;
        }

        /// <summary>
        /// Возвращает расположение control-а в системе координат файла.
        /// </summary>
        Point PrintableLocation
        {
            // Same signature as IFlexibleLocationInfo.PrintableLocation.
            get;
        }
    }
}
