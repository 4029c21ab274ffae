/*
 * Contract for turning an expression string into an untyped result, given evaluator parameters.
 */
namespace RalleTro.WELTERIX.DocEngine.ExLang
{
    public interface IExpressionEvaluator
    {
        object Evaluate(EvaluatorParams prms, string expression);
    }
}
