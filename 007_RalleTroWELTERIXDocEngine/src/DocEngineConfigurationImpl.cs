/*
 * Holds the document engine's runtime settings and a map from provider keys to provider types. The
 * map is a ConcurrentDictionary, so concurrent registrations and lookups do not corrupt it. Once a
 * provider factory reports that it used the config section, DontUseConfigSection can no longer be
 * set.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine
{
	internal class DocEngineConfigurationImpl :
		IDocEngineConfigurationSettingsInternal
	{
		private readonly IDictionary<string, Type> _providerRegistrations = new ConcurrentDictionary<string, Type>();

		private bool _isConfigSectionUsed;

		private string _configurationInitializedBy;
		private bool _dontUseConfigSection;

		public DocEngineConfigurationImpl()
		{
			// Defaults are a split threshold of -1 and a five-minute sliding cache timeout. The
			// other settings keep their type defaults, false or null.
			PdfDocumentSplitTreshold = -1;
			ExpressionFactorySlidingCacheTimeout = TimeSpan.FromMinutes(5);
		}

		#region IDocEngineConfigurationSettingsInternal Members

		/// <summary>
		/// Only the first reporting provider key is kept, because later calls return early. That
		/// first key is the one named in the DontUseConfigSection exception.
		/// </summary>
		public void NotifyProviderFactoryConfigSectionUse(string providerKey)
		{
			if (_isConfigSectionUsed)
			{
				return;
			}

			_isConfigSectionUsed = true;
			_configurationInitializedBy = providerKey;
		}

		#endregion //IDocEngineConfigurationSettingsInternal Members

		#region IDocEngineConfigurationSettings Members

		public int PdfDocumentSplitTreshold { get; set; }

		public bool PdfUseAdaptiveMemoryModel { get; set; }

		public string DefaultMetaInfoProviderFormsFolder { get; set; }

		public TimeSpan ExpressionFactorySlidingCacheTimeout { get; set; }

		public bool AllowParallelPdfRenderingInITextSharpByIntroducingInstability { get; set; }
		
		public bool DontUseConfigSection
		{
			get { return _dontUseConfigSection; }
			set
			{
				// Throws after any factory has reported config section use, even if the value
				// would not change. The Russian message says configuration was already initialized
				// via configSections by the named provider factory.
				if (_isConfigSectionUsed)
				{
					throw new InvalidOperationException(
						string.Format(
							"Конфигурация уже была инициализирована по средствам configSections фабрикой провайдеров '{0}'",
							_configurationInitializedBy));
				}
				_dontUseConfigSection = value;
			}
		}

		public void RegisterProviderType(string providerKey, Type providerType)
		{
			if (providerKey == null)
			{
				throw new ArgumentNullException("providerKey");
			}
			if (providerType == null)
			{
				throw new ArgumentNullException("providerType");
			}

			// A repeated key replaces the earlier type instead of throwing.
			_providerRegistrations[providerKey] = providerType;
		}

		public Type GetProviderFactoryRegistration(string providerKey)
		{
			if (providerKey == null)
			{
				throw new ArgumentNullException("providerKey");
			}

			Type result;
			// TryGetValue leaves result null for an unknown key, so callers get null, not an
			// exception.
			_providerRegistrations.TryGetValue(providerKey, out result);
			return result;
		}

		#endregion //IDocEngineConfigurationSettings Members
	}
}
