using RalleTro.WELTERIX.DocEngine;

namespace Jalmevo.WELTERIX.DocEngine
{
	/// <summary>
	/// Класс, предоставляющий интерфейс работы с процессом получения реквизитов.
	/// </summary>
	public class RequisiteProvider : IRequisiteProvider
	{
		/// <summary>
		/// Stub: no requisite is ever resolved, and HasPath reports every path as absent.
		/// </summary>
		public string GetRequisite(string requisiteDataRef, XmlRepresentation source)
		{
			return string.Empty;
		}

		public bool HasPath(string requisiteDataRef, XmlRepresentation source)
		{
			return false;
		}
	}
}
