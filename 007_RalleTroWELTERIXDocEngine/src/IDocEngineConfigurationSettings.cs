/*
 * Holds engine settings for PDF splitting and memory use, the default forms folder, the expression
 * cache timeout and parallel PDF rendering, and registers provider types by key. The internal
 * extension looks those registrations up and records config-section use per key.
 */
using System;

namespace RalleTro.WELTERIX.DocEngine
{
	public interface IDocEngineConfigurationSettings
	{
		int PdfDocumentSplitTreshold { get; set; }
		bool PdfUseAdaptiveMemoryModel { get; set; }
		string DefaultMetaInfoProviderFormsFolder { get; set; }

		TimeSpan ExpressionFactorySlidingCacheTimeout { get; set; }

		bool AllowParallelPdfRenderingInITextSharpByIntroducingInstability { get; set; }

		bool DontUseConfigSection { get; set; }
		void RegisterProviderType(string providerKey, Type providerType);
	}

	internal interface IDocEngineConfigurationSettingsInternal : IDocEngineConfigurationSettings
	{
		void NotifyProviderFactoryConfigSectionUse(string providerKey);
		Type GetProviderFactoryRegistration(string providerKey);
	}
}
