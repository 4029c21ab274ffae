namespace RalleTro.WELTERIX.DocEngine
{
	/// <summary>
	///   Предоставляет методы для установки и получения реквизитов документа передачи
	/// </summary>
	public interface IRequisiteProvider
	{
		/// <summary>
		///   Возвращает значение реквизита по ссылке на реквизит документа
		/// </summary>
		/// <param name="requisiteDataRef">Ссылка на реквизит</param>
		/// <param name="source">Представление документа, в котором содержатся реквизиты</param>
		/// <returns>Найденное значение реквизита документа</returns>
		string GetRequisite(string requisiteDataRef, XmlRepresentation source);
		/// <summary>
		/// Tells whether the requisite reference resolves in the source, so GetRequisite can be
		/// skipped when it does not.
		/// </summary>
		bool HasPath(string requisiteDataRef, XmlRepresentation source);
	}
}
