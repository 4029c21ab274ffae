/*
 * Compiles each distinct expression text once with Flee and caches it in a plain dictionary. The
 * returned delegates evaluate the cached instance itself rather than a clone. Every delegate for
 * the same text shares that instance and sets its Owner only for the duration of a call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Flee.PublicTypes;
using RalleTro.WELTERIX.DocEngine.ExLang;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
    public class SingleThreadExpressionFactory : IExpressionFactory
    {
        private readonly ExpressionContext _context;

        private readonly IDictionary<string, IDynamicExpression> _expressions =
            new Dictionary<string, IDynamicExpression>();

        public SingleThreadExpressionFactory()
        {
            _context = ExpressionEvaluator.CreateDefaultContext();
        }

        public Func<object> Create(string expression, ExpressionEvaluator evaluator)
        {
            if (expression == null)
                throw new ArgumentNullException("expression");
            if (evaluator == null)
                throw new ArgumentNullException("evaluator");

            IDynamicExpression exp;
            if (!_expressions.TryGetValue(expression, out exp))
            {
                exp = _context.CompileDynamic(expression);
                _expressions[expression] = exp;
            }

            return () =>
            {
                // The previous owner is restored in finally, so a nested evaluation of the same
                // expression, or one that throws, leaves the outer owner in place.
                object prevOwner = exp.Owner;
                exp.Owner = evaluator;
                try
                {
                    return exp.Evaluate();
                }
                finally
                {
                    exp.Owner = prevOwner;
                }
            };
        }
    }
}
