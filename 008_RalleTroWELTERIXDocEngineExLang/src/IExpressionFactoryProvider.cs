/*
 * Hands out an IExpressionFactory without exposing which implementation is used.
 */
namespace RalleTro.WELTERIX.DocEngine.ExLang
{
	public interface IExpressionFactoryProvider
	{
		IExpressionFactory GetExpressionFactory();
	}
}
