namespace RalleTro.WELTERIX.DocEngine.ExLang
{
	/// <summary>
	/// Реализация свойств и методов необходимых для поддержки вычислений
	/// </summary>
	public interface IEvaluatorEnvironment
	{
		/// <summary>
		/// Called with variable names while expressions are evaluated.
		/// </summary>
		string GetValue(string name);
		void SetValue(string name, string value);
		void UnsetValue(string name);		
	}
}
