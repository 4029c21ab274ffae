/*
 * Holds an evaluator's state, its last result and the parsed and exists flags as plain settable
 * properties.
 */
namespace RalleTro.WELTERIX.DocEngine.ExLang
{
    public class PlainOldEvaluatorStateKeeper : IEvaluatorStateKeeper
    {
        public EvaluatorState EvaluatorState { get; set; }
        public object EvaluationResult { get; set; }
        public bool ValueParsed { get; set; }
        public bool ValueExists { get; set; }
    }
}
