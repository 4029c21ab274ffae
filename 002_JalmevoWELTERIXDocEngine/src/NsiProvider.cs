/*
 * Implements INsiProvider as a stub with fixed empty results. Both classifier queries give a new
 * empty DataTable, and every string lookup gives an empty string. The address-format check and the
 * associated-document existence check give false, and the associated-document representation is
 * null.
 */
using System;
using System.Data;
using RalleTro.WELTERIX.DocEngine;

namespace Jalmevo.WELTERIX.DocEngine
{
	/// <summary>
	/// Класс, предоставляющий интерфейс работы с НСИ.
	/// </summary>
	public class NsiProvider : INsiProvider
	{
		public DataTable GetNsiData(string classifierSymbolicID, string filter)
		{
			// A new table is built on each call, so changing one result does not affect later
			// calls.
			return new DataTable();
		}

		public DataTable GetNsiData(string classifierSymbolicID)
		{
			return new DataTable();
		}

		public string GetNsiDataValue(string classifierSymbolicID, string valueColumnId, string resultColumnID, string value)
		{
			return string.Empty;
		}

		public string GetCustomDataValue(string requestId, params string[] parameters)
		{
			return string.Empty;
		}

		#region Работа с адресами

		public string GetSpecifiedPartOfAddress(string address, string fieldName, bool getPrefix)
		{
			return string.Empty;
		}

		public string GetAddressCode(string address)
		{
			return string.Empty;
		}

		public string BuildAddressInNineCommasFormat(string index, string region, string district, string city, string town, string street, string house, string corp,
			string flat)
		{
			return string.Empty;
		}

		public string ConvertNineCommasAddressToUnformalText(string address)
		{
			return string.Empty;
		}

		public bool IsAddressInNineCommasFormat(string address)
		{
			// Returning false means no address is ever treated as being in nine-comma format.
			return false;
		}

		#endregion

		#region Работа с участниками системы

		/// <summary>
		/// abonentId is ignored, so the default and any explicit id give the same empty result.
		/// </summary>
		public string GetAbonentContextProperty(string propertyName, Guid? abonentId = null)
		{
			return string.Empty;
		}

		#endregion

		#region Зависимые документы

		public XmlRepresentation GetRepresentationForAssociatedDocument(Guid currentDocumentId, string targetPackageTransaction)
		{
			// The result is null rather than an empty representation.
			return null;
		}

		public bool IsAssociatedDocumentExists(Guid currentDocumentId, string targetPackageTransaction)
		{
			return false;
		}

		public string GetMainPackageDocumentNameByKnd(Guid currentDocumentId, string knd)
		{
			return string.Empty;
		}

		#endregion
	}
}
