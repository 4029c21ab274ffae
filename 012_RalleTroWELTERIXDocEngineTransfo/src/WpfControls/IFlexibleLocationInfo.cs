using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Представляет информацию о "гибком" расположении объекта.
    /// </summary>
    public interface IFlexibleLocationInfo
    {
        /// <summary>
        /// Возвращает общую область для определения "гибкого" объекта
        /// </summary>
        WpfControlLocationArea WpfControlLocationArea
        {
            // The area is kept in WPF units, while its Min and Max coordinates are returned in PDF
            // units.
            get;
        }

        /// <summary>
        /// Возвращает области "сюрприза" при проверке условий для "гибкого" позиционирования
        /// </summary>
        Size PrintableDisplacementDR
        {
            get;
        }

        /// <summary>
        /// Возвращает элемент-предшественник для "гибкого" позиционирования
        /// </summary>
        string Predecessor
        {
            // Identifies the element this one is placed after. The interface's own text ties its
            // use to FlexibleLocation being true.
            get;
        }

        /// <summary>
        /// Признак "гибкости" объекта. Если <c>true</c> расположение объекта будет зависит <see cref="Predecessor" />.
        /// </summary>
        bool FlexibleLocation
        {
            get;
        }

        /// <summary>
        /// Параметры открытых элементов (размер и расположение)
        /// </summary>
        Size PrintableSize
        {
            // Same name and type as IPrintableGeometryInfo.PrintableSize, so one member can
            // implement both interfaces.
            get;
        }

        /// <summary>
        /// Location of the open elements (size and location)
        /// </summary>
        Point PrintableLocation
        {
            get;
        }
    }
}
