using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace RalleTro.WELTERIX.DocEngine
{
	/// <summary>
	///   Представляет интерфейс для доступа данным в двух представлениях: struct- и xml-
	/// </summary>
	public interface IXmlRepresentationDocument : ICloneable
	{
		/// <summary>
		///   Инициализирует объект с помощью XML-строки.
		/// </summary>
		/// <param name="xmlString">XML-строка.</param>
		void InitMe(string xmlString);
		/// <summary>
		///   Инициализирует объект xml-представления, который будет заполнятся позже.
		/// </summary>
		void InitMe();
		/// <summary>
		///   Инициализирует объект с помощью документа
		/// </summary>
		/// <param name="document">Представление данных в виде документа</param>
		void InitMe(XmlDocument document);
		/// <summary>
		///   Инициализирует объект с помощью документа
		/// </summary>
		/// <param name="document">Представление данных в виде документа</param>
		void InitMe(Stream document);
		/// <summary>
		///   Инициализирует объект из другого объекта представления
		/// </summary>
		/// <param name="document">Представление данных</param>
		void InitMe(IXmlRepresentationDocument document);

		/// <summary>
		/// Returns a navigator over the document data.
		/// </summary>
		XPathNavigator CreateNavigator();

		/// <summary>
		/// Returns every data value with its full path of group names.
		/// </summary>
		IList<KeyValuePair<DataPath, string>> GetAllValues();

		/// <summary>
		///   Возвращает значение, находящееся по указанному пути
		/// </summary>
		/// <param name="path">Путь в документе</param>
		/// <exception cref="DataPathInvalidException">
		///   Исключение выбрасывается, если не удается
		///   найти значение по указанному пути
		/// </exception>
		string GetValue(DataPath path);

		/// <summary>
		///   Возвращает все значения по указанному пути
		/// </summary>
		/// <param name="path">Путь в документе</param>
		IEnumerable<string> GetValues(DataPath path);

		/// <summary>
		///   Пытается получить значение, находящееся по указанному пути
		/// </summary>
		/// <param name="path">Путь в документе</param>
		/// <param name="value">Найденное значение</param>
		/// <returns>
		///   <c> true </c> в случае успешного поиска значения по
		///   указанному пути. Иначе <c> false </c>
		/// </returns>
		bool TryGetValue(DataPath path, out string value);

		/// <summary>
		///   Возвращает значение, указывающее, существует ли в документе указанный путь
		/// </summary>
		/// <param name="path">Путь в документе</param>
		bool HasPath(DataPath path);

		/// <summary>
		/// Counts the child nodes at the path.
		/// </summary>
		int GetChildCount(DataPath path);

		void RemoveIndexedChild(DataPath path, int childIndex);

		/// <summary>
		/// Returns the index of the new group.
		/// </summary>
		int AppendEmptyIndexedGroup(DataPath path);

		/// <summary>
		/// Copies the child at sourceChildIndex and returns the index of the copy.
		/// </summary>
		int CloneIndexedGroup(DataPath path, int sourceChildIndex);

		void ChangeNodeName(DataPath dataPath, string name);

		IEnumerable<string> GetChildGroupNames(DataPath groupPath);

		IEnumerable<string> GetChildDataNames(DataPath groupPath);

		bool IsGroupEmpty(DataPath groupPath);

		/// <summary>
		/// writeNull chooses whether a null value is written out.
		/// </summary>
		void SetDataValue(DataPath path, string value, bool writeNull = false);

		void Remove(DataPath path);

		/// <summary>
		/// Gives back the current data as an XML string.
		/// </summary>
		string SerializeToXml();
	}
}
