using System;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    /// <summary>
    /// Имена для безымянных элементов WPF
    /// </summary>
    internal static class WpfElementGuidHelper
    {
        /// <summary>
        /// Новое уникальное имя, допустимое как FrameworkElement.Name (буква или "_", затем буквы и цифры)
        /// </summary>
        internal static string GetFrameworkElementName()
        {
            return "_" + Guid.NewGuid().ToString("N");
        }
    }
}
