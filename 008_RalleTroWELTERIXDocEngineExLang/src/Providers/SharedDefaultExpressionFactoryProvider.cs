/*
 * Returns the same static DefaultExpressionFactory on every call, so all callers share its
 * compiled-expression cache.
 */
namespace RalleTro.WELTERIX.DocEngine.ExLang.Providers
{
    public class SharedDefaultExpressionFactoryProvider : IExpressionFactoryProvider
    {
        private static readonly IExpressionFactory ExpressionFactory = new DefaultExpressionFactory();

        public IExpressionFactory GetExpressionFactory()
        {
            return ExpressionFactory;
        }
    }
}
