/*
 * Shares one SlidingCacheExpressionFactory built with the configured timeout. On each request it
 * pushes any change in that configured timeout into the factory's timer before returning the
 * factory.
 */
using System;

namespace RalleTro.WELTERIX.DocEngine.ExLang.Providers
{
    public class SharedSlidingCacheExpressionFactoryProvider : IExpressionFactoryProvider
    {
        private static readonly SlidingCacheExpressionFactory Factory;
        private static TimeSpan _currentCacheTimeout;

        static SharedSlidingCacheExpressionFactoryProvider()
        {
            Factory = new SlidingCacheExpressionFactory(DocEngineConfiguration.Settings.ExpressionFactorySlidingCacheTimeout);
        }

        public IExpressionFactory GetExpressionFactory()
        {
            TimeSpan configuredTimeOut = DocEngineConfiguration.Settings.ExpressionFactorySlidingCacheTimeout;
            // _currentCacheTimeout starts at zero, so the first request with a non-zero setting
            // resets the timer once.
            if (configuredTimeOut != _currentCacheTimeout)
            {
                Factory.ChangeTimeout(configuredTimeOut);
                _currentCacheTimeout = configuredTimeOut;
            }

            return Factory;
        }
    }
}
