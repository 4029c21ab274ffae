/*
 * Lazily creates one provider per factory instance and caches it. A private lock ensures that
 * concurrent first calls build it only once. Subclasses supply only ProviderKey, which names both
 * the configuration section and the registration entry.
 */
using System;
using System.Collections;
using System.Configuration;

namespace RalleTro.WELTERIX.DocEngine
{
    /// <summary>
    /// Creates the provider of a factory once. A config section named by the provider key wins
    /// (unless DontUseConfigSection), then the type registered under the key, then the default.
    /// </summary>
    public abstract class DocEngineProviderFactoryBase<T> where T : class
    {
        private const string TypeAttributeName = "type";
        private readonly object _lock = new object();
        private T _provider;

        protected DocEngineProviderFactoryBase()
        {
        }

        protected abstract string ProviderKey { get; }

        public T GetProvider()
        {
            return GetProvider(null);
        }

        public T GetProvider(Func<T> createDefault)
        {
            lock (_lock)
            {
                // A null result, for example from a createDefault that returns null, is not
                // cached, so the next call tries again. Once a provider is cached, later
                // createDefault arguments are ignored.
                if (_provider == null)
                {
                    _provider = CreateProvider(createDefault);
                }
                return _provider;
            }
        }

        private T CreateProvider(Func<T> createDefault)
        {
            IDocEngineConfigurationSettingsInternal settings = DocEngineConfiguration.Internal;
            if (!settings.DontUseConfigSection)
            {
                var section = ConfigurationManager.GetSection(ProviderKey) as IDictionary;
                // The section is read as a key/value dictionary. A missing section, a missing
                // "type" entry or an empty value all fall through to the registration lookup.
                var typeName = section == null ? null : section[TypeAttributeName] as string;
                if (!string.IsNullOrEmpty(typeName))
                {
                    settings.NotifyProviderFactoryConfigSectionUse(ProviderKey);
                    // With throwOnError set to true, a type name that cannot be resolved raises an
                    // exception instead of falling back to the registration or the default.
                    return CreateInstance(Type.GetType(typeName, true));
                }
            }
            Type registeredType = settings.GetProviderFactoryRegistration(ProviderKey);
            if (registeredType != null)
            {
                return CreateInstance(registeredType);
            }
            if (createDefault != null)
            {
                return createDefault();
            }
            throw new DocEngineConfigurationException(
                string.Format("Не задан провайдер '{0}': нет ни секции конфигурации, ни зарегистрированного типа", ProviderKey));
        }

        private static T CreateInstance(Type providerType)
        {
            // The type needs a constructor that Activator can call without arguments and must be
            // assignable to T. Otherwise the creation or the cast throws.
            return (T)Activator.CreateInstance(providerType);
        }
    }
}
