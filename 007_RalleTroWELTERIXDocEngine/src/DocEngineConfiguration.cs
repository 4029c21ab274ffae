/*
 * Loads DocEngine settings from appSettings once, in the static constructor, and publishes them
 * through Settings and Internal. Missing or unparsable values fall back to defaults: a -1 split
 * threshold, false for booleans, the "\\Forms" folder and a five-minute timeout. Reset re-reads
 * the configuration. The extension class adds a generic way to register a provider type that
 * returns the settings for chaining.
 */
using System;
using System.Configuration;

namespace RalleTro.WELTERIX.DocEngine
{
  /// <summary>
  /// Static representation of the configuration.
  /// </summary>
  public static class DocEngineConfiguration
  {
    static DocEngineConfiguration()
    {
      Init();
    }

    private static void Init()
    {
      // Both properties are assigned from the single object created here.
      Internal = CreateDocEngineConfiguration();
      Settings = Internal;
    }

    private static DocEngineConfigurationImpl CreateDocEngineConfiguration()
    {
      var settings = new DocEngineConfigurationImpl
      {
        PdfDocumentSplitTreshold = GetPdfDocumentSplitThreshold(),
        PdfUseAdaptiveMemoryModel = GetBoolean("docengine.printing.pdf.use-adaptive-memory-model"),
        DefaultMetaInfoProviderFormsFolder = GetDefaultMetaInfoProviderFormsFolder(),
        ExpressionFactorySlidingCacheTimeout = GetExpressionFactorySlidingCacheTimeout(),
        AllowParallelPdfRenderingInITextSharpByIntroducingInstability =
          GetBoolean("WELTERIX.DocEngine.AllowParallelPdfRenderingInITextSharpByIntroducingInstability")
      };
      return settings;
    }

    private static string GetDefaultMetaInfoProviderFormsFolder()
    {
      return ConfigurationManager.AppSettings["ExternalDocEngine.Forms.DirectoryPath"] ??
             "\\Forms";
    }

    private static int GetPdfDocumentSplitThreshold()
    {
      int threshold;
      if (!Int32.TryParse(ConfigurationManager.AppSettings["WELTERIX.DocEngine.PdfDocumentSplitTreshold"],
        out threshold))
      {
        // -1 is used when the key is missing or is not an integer.
        threshold = -1;
      }
      return threshold;
    }

    private static TimeSpan GetExpressionFactorySlidingCacheTimeout()
    {
      string timeout = ConfigurationManager.AppSettings["WELTERIX.DocEngine.ExLang.SlidingCacheExpressionFactory.Timeout"];
      TimeSpan span;
      // A missing key gives null, and TryParse fails on null, so the default applies.
      if (!TimeSpan.TryParse(timeout, out span))
      {
        // default timeout is 5 minutes
        span = TimeSpan.FromMinutes(5);
      }
      return span;
    }

    /// <summary>
    /// Only values that Boolean.TryParse accepts, such as "true" or "False", count.
    /// </summary>
    private static bool GetBoolean(string keyName)
    {
      string value = ConfigurationManager.AppSettings[keyName];
      bool v;
      if (Boolean.TryParse(value, out v))
      {
        return v;
      }
      // return FALSE if value is not specified OR invalid
      return false;
    }

    /// <summary>
    /// Public visible data.
    /// </summary>
    public static IDocEngineConfigurationSettings Settings { get; private set; }

    /// <summary>
    /// Internal data - for use in Doc engine only.
    /// </summary>
    internal static IDocEngineConfigurationSettingsInternal Internal { get; private set; }

    /// <summary>
    /// Re-running Init replaces both properties with values freshly read from AppSettings.
    /// </summary>
    internal static void Reset()
    {
      Init();
    }
  }

  public static class DocEngineConfigurationExtensions
  {
    /// <summary>
    /// Passes typeof(TProvider) to the non-generic overload and returns the same settings for
    /// chaining.
    /// </summary>
    public static IDocEngineConfigurationSettings RegisterProviderType<TProvider>(this IDocEngineConfigurationSettings settings, string providerKey)
    {
      settings.RegisterProviderType(providerKey, typeof(TProvider));
      return settings;
    }
  }
}
