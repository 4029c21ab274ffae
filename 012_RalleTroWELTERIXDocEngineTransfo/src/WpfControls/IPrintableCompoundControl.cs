namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Представляет основной control для печати. 
    /// </summary>
    /// <remarks>Он может содержать другие контролы печати.</remarks>
    public interface IPrintableCompoundControl
    {
        /// <summary>
        /// Сообщает, находится ли control в контексте повторения (внутри другого control-а, или повторяется списочный элемент).
        /// </summary>
        bool Multiple
        {
            // True inside another control or inside a repeated list element.
            get;
        }
    }
}
