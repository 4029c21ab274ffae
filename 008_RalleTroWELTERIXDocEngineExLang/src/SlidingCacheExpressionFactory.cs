/*
 * Caches compiled Flee expressions in two generations that a timer rotates once per timeout
 * period. Each tick makes the current dictionary the old one, drops the previous old one, and
 * starts an empty current one. Create looks in current, then old, and promotes any hit into
 * current, so an expression stays cached while it is used at least once per period.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Flee.PublicTypes;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
    public class SlidingCacheExpressionFactory : IExpressionFactory
    {
        private readonly ExpressionContext _context;
        private readonly Timer _timer;
        private volatile IDictionary<string, IDynamicExpression> _cacheNew = new ConcurrentDictionary<string, IDynamicExpression>(StringComparer.Ordinal);
        private volatile IDictionary<string, IDynamicExpression> _cacheOld = new ConcurrentDictionary<string, IDynamicExpression>(StringComparer.Ordinal);

        public SlidingCacheExpressionFactory(TimeSpan timeout)
        {
            _context = ExpressionEvaluator.CreateDefaultContext();
            _timer = new Timer(Cleanup, null, timeout, timeout);
        }

        private void Cleanup(object state)
        {
            _cacheOld = _cacheNew;
            _cacheNew = new ConcurrentDictionary<string, IDynamicExpression>();
        }

        public Func<object> Create(string expression, ExpressionEvaluator evaluator)
        {
            if (expression == null)
                throw new ArgumentNullException("expression");
            if (evaluator == null)
                throw new ArgumentNullException("evaluator");

            // Both fields are read once, so a rotation during this lookup cannot mix generations.
            IDictionary<string, IDynamicExpression> cacheNew = _cacheNew;
            IDictionary<string, IDynamicExpression> cacheOld = _cacheOld;
            IDynamicExpression exp;
            if (!cacheNew.TryGetValue(expression, out exp))
            {
                // With a ten-minute timeout, text compiled at minute 3 moves to old at minute 10.
                // A request at minute 15 promotes it back to current. With no request before
                // minute 20, it is dropped and must be recompiled.
                if (!cacheOld.TryGetValue(expression, out exp))
                    exp = _context.CompileDynamic(expression);
                cacheNew[expression] = exp;
            }
            IDynamicExpression outsideExp = (IDynamicExpression)exp.Clone();
            outsideExp.Owner = evaluator;
            return outsideExp.Evaluate;
        }

        public void ChangeTimeout(TimeSpan timeSpan)
        {
            _timer.Change(timeSpan, timeSpan);
        }
    }
}
