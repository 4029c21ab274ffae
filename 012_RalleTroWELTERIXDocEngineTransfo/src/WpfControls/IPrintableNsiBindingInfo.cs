namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{

    /// <summary>
    /// Представляет информацию о привязке к объекту из справочника напрямую, минуя карты.
    /// </summary>
    public interface IPrintableNsiBindingInfo
    {
        /// <summary>
        /// Возвращает текст выражения привязки.
        /// </summary>
        string NsiBinding
        {
            // Refers to the reference object directly, without going through the maps.
            get;
        }
    }
}
