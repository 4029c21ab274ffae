using System.Windows.Controls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{

    /// <summary>
    /// Предоставляет значение для фиксированных overlay-control  (например<see cref="StaticText" />).
    /// </summary>
    public interface IStaticValueProvider
    {
        /// <summary>
        /// Свойство, возвращающее текстовое значение
        /// </summary>
        string Value { get; }
    }
}
