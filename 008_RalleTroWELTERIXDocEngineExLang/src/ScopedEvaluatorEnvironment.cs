/*
 * Read-only environment whose lookups go to the current thread's EvaluatorEnvironmentScope stack.
 * Setting or unsetting a value always throws NotSupportedException.
 */
namespace RalleTro.WELTERIX.DocEngine.ExLang
{
	public class ScopedEvaluatorEnvironment : IEvaluatorEnvironment
	{
		public string GetValue(string name)
		{
			return EvaluatorEnvironmentScope.GetValue(name);
		}

		public void SetValue(string name, string value)
		{
			throw new System.NotSupportedException();
		}

		public void UnsetValue(string name)
		{
			throw new System.NotSupportedException();
		}
	}
}
