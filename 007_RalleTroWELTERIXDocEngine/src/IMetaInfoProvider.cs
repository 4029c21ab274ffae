using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine
{
	/// <summary>
	///   Предоставляет методы для получения метаинформации о шаблонах документов
	/// </summary>
	public interface IMetaInfoProvider
	{
		/// <summary>
		///   Возвращает XML мета информации документа
		/// </summary>
		/// <param name="templateHandle">Идентификатор шаблона документа</param>
		/// <param name="metaInfoTypeHandle">Тип мета информации документа</param>
		string GetDocumentMetaInfo(string templateHandle, string metaInfoTypeHandle);
		/// <summary>
		///   Возвращает все доступные идентификаторы шаблонов документов
		/// </summary>
		IList<string> GetAllTemplateHandles();
		/// <summary>
		///   Возвращает типы мета информаций документа указанного шаблона документа
		/// </summary>
		/// <param name="templateHandle">Идентификатор шаблона документа</param>
		IList<string> GetTemplateMetaInfoTypeHandles(string templateHandle);
	}
}
