using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
	/// <summary>
	/// Variables of one transformation, kept in a dictionary. An unset name reads as null.
	/// </summary>
	public class DefaultEvaluatorEnvironment : IEvaluatorEnvironment
	{
		private readonly IDictionary<string, string> _values = new Dictionary<string, string>();

		public string GetValue(string name)
		{
			string value;
			_values.TryGetValue(name, out value);
			return value;
		}

		public void SetValue(string name, string value)
		{
			_values[name] = value;
		}

		public void UnsetValue(string name)
		{
			_values.Remove(name);
		}
	}
}
