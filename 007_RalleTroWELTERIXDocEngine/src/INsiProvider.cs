using System;
using System.Data;

namespace RalleTro.WELTERIX.DocEngine
{
	public interface INsiProvider
	{
		///<summary>
		///Получить таблицу справочника. 
		///</summary>
		///<param name="classifierSymbolicID">Алиас справочника.</param>
		///<returns>Таблица справочника.</returns>
		///<exception cref="InvalidOperationException">Бросает исключение, если справочника с указанным алиасом не существует.</exception>
		DataTable GetNsiData(string classifierSymbolicID);

		///<summary>
		///Получить таблицу справочника, отфильтрованную по заданному фильтру. 
		///</summary>
		///<param name="classifierSymbolicID">Алиас справочника.</param>
		///<param name="filter">Фильтр таблицы.</param>
		///<returns>Таблица справочника.</returns>
		///<exception cref="InvalidOperationException">Бросает исключение, если справочника с указанным алиасом не существует.</exception>
		DataTable GetNsiData(string classifierSymbolicID, string filter);

		///<summary>
		///Получить значение коммуникативного контекста абонента
		///</summary>
		///<param name="propertyName">Имя свойства</param>
		///<param name="abonentId">ID Абонента</param>
		///<returns>значение свойства</returns>
		string GetAbonentContextProperty(string propertyName, Guid? abonentId = null);

		///<summary>
		///Вернуть значение выбранного столбца из справочника по заданному фильтру.
		///</summary>
		///<param name="classifierSymbolicID">Алиас справочника.</param>
		string GetNsiDataValue(string classifierSymbolicID, string valueColumnId, string resultColumnID, string value);

		/// <summary>
		/// Gets a value for a named request with positional parameters.
		/// </summary>
		string GetCustomDataValue(string requestId, params string[] parameters);

		/// <summary>
		/// getPrefix selects whether the prefix or the value of that field is returned.
		/// </summary>
		string GetSpecifiedPartOfAddress(string address, string fieldName, bool getPrefix);

		string GetAddressCode(string address);

		/// <summary>
		/// Builds an address as nine comma-separated fields in the order of the parameters, index
		/// first and flat last.
		/// </summary>
		string BuildAddressInNineCommasFormat(
			string index,
			string region,
			string district,
			string city,
			string town,
			string street,
			string house,
			string corp,
			string flat);

		/// <summary>
		/// Converts a nine-field address into free text.
		/// </summary>
		string ConvertNineCommasAddressToUnformalText(string address);

		bool IsAddressInNineCommasFormat(string address);

		/// <summary>
		/// Finds a document linked to the current one through the named package transaction.
		/// </summary>
		XmlRepresentation GetRepresentationForAssociatedDocument(Guid currentDocumentId, string targetPackageTransaction);

		bool IsAssociatedDocumentExists(Guid currentDocumentId, string targetPackageTransaction);

		/// <summary>
		/// Gets the name of the main document in the package for the given form code.
		/// </summary>
		string GetMainPackageDocumentNameByKnd(Guid currentDocumentId, string knd);
	}
}
