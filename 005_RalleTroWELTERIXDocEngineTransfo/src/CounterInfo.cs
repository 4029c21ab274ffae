/*
 * Holds a named counter with a regular expression that is compiled once in the constructor; the
 * value starts at zero and only ever increases by one per IncrementCounterValue call.
 */
using System.Text.RegularExpressions;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
	internal class CounterInfo
	{
		private readonly string _name;
		private readonly Regex _regexp;
		private int _value;

		public CounterInfo(string name, string regularExpression)
		{
			_name = name;
			_regexp = new Regex(regularExpression);
			_value = 0;
		}

		public string Name
		{
			get { return _name; }
		}

		public Regex Regexp
		{
			get { return _regexp; }
		}

		public int Value
		{
			get { return _value; }
		}

		public void IncrementCounterValue()
		{
			_value++;
		}
	}
}
