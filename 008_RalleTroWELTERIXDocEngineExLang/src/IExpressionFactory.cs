/*
 * Turns an expression string and its evaluator into a deferred object-returning computation.
 */
using System;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
	public interface IExpressionFactory
	{
		Func<object> Create(string expression, ExpressionEvaluator evaluator);
	}
}
