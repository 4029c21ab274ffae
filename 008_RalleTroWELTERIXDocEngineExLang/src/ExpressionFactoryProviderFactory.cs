/*
 * Singleton that supplies IExpressionFactoryProvider instances through the shared provider-factory
 * base class, which receives the ExpressionFactoryProvider key through the ProviderKey override.
 */
using RalleTro.WELTERIX.DocEngine.ExLang.Providers;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
    public class ExpressionFactoryProviderFactory : DocEngineProviderFactoryBase<IExpressionFactoryProvider>
    {
        public const string ExpressionFactoryProviderKey = "ExpressionFactoryProvider";
        private static readonly ExpressionFactoryProviderFactory TheInstance = new ExpressionFactoryProviderFactory();

        /// <summary>
        /// The constructor is private, so the static instance behind GetInstance is the only one.
        /// </summary>
        private ExpressionFactoryProviderFactory()
        {
        }

        protected override string ProviderKey
        {
            get { return ExpressionFactoryProviderKey; }
        }

        public static ExpressionFactoryProviderFactory GetInstance()
        {
            return TheInstance;
        }
    }
}
