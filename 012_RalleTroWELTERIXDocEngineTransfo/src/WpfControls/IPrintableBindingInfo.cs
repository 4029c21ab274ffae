namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{

    /// <summary>
    /// Представляет строку привязки.
    /// </summary>
    public interface IPrintableBindingInfo
    {
        /// <summary>
        /// Возвращает текст выражения привязки.
        /// </summary>
        string BoundTo
        {
            // IDynamicTable inherits this, so every dynamic table exposes a binding expression.
            get;
        }
    }
}
