using System.Xml;

namespace RalleTro.WELTERIX.DocEngine
{
	/// <summary>
	/// Предоставляет метод для получния мета информации из XML документа
	/// </summary>
	public interface IDocumentMetaInfo
	{
		/// <summary>
		/// Выполняет инициализацию мета информации документа из XML документа
		/// </summary>
		/// <param name="xml">Xml строка документа</param>
		void Initialize(string xml);

		/// <summary>
		/// Выполняет инициализацию мета информации документа из XML документа
		/// </summary>
		/// <param name="xmlDocument">Xml документ</param>
		void Initialize(XmlDocument xmlDocument);

		/// <summary>
		/// Выполняет деинициализацию мета информации документа
		/// </summary>
		void Uninitialize();

		/// <summary>
		/// Возвращает значение, указывающее, инициализирован ли объект мета информации документа допустимым значением
		/// </summary>
		bool Initialized { get; }
	}
}
