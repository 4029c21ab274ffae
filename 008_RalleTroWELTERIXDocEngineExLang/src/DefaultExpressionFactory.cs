/*
 * Compiles expression text with Flee once per distinct string and hands out evaluation delegates
 * bound to a given evaluator. Compiled expressions stay in a concurrent dictionary for the
 * factory's lifetime, keyed by exact ordinal text. Each call clones the cached expression, so the
 * caller's owner never touches the shared instance.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Flee.PublicTypes;
using IExpression = Flee.PublicTypes.IExpression;
using RalleTro.WELTERIX.DocEngine.ExLang;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
    public class DefaultExpressionFactory : IExpressionFactory
    {
        private readonly ExpressionContext _context;
        private readonly IDictionary<string, IDynamicExpression> _expressions = new ConcurrentDictionary<string, IDynamicExpression>(StringComparer.Ordinal);

        public DefaultExpressionFactory()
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

            // Cloning leaves the cached expression ownerless, and each returned delegate evaluates
            // against its own evaluator.
            IDynamicExpression outsideExp = (IDynamicExpression)exp.Clone();
            outsideExp.Owner = evaluator;
            return outsideExp.Evaluate;
        }

    }
}
