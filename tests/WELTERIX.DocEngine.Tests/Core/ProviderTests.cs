using System.Collections.Generic;
using System.Linq;
using Jalmevo.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine;
using Xunit;

namespace WELTERIX.DocEngine.Tests.Core
{
    public class ProviderTests
    {
        [Fact]
        public void ProviderComesFromRegistrationOrConfigSectionOrFails()
        {
            DocEngineConfiguration.Settings.RegisterProviderType<DictionaryDataProvider>("DictionaryDataProvider");

            Assert.IsType<DictionaryDataProvider>(DictionaryDataProviderFactory.GetInstance().GetProvider());
            Assert.IsType<MetaInfoProvider>(MetaInfoProviderFactory.GetInstance().GetProvider());
            Assert.Throws<DocEngineConfigurationException>(() => RequisiteProviderFactory.GetInstance().GetProvider());
        }

        [Fact]
        public void TemplateStoreServesMetaInfoFromZip()
        {
            string handle = TemplateStore.Write("9999001_1.00.zip", new Dictionary<string, string>
            {
                { "properties", "<TemplatePropertiesDefinition/>" }
            });
            var provider = new MetaInfoProvider();

            Assert.Equal(new[] { "properties" }, provider.GetTemplateMetaInfoTypeHandles(handle).ToArray());
            Assert.Equal("<TemplatePropertiesDefinition/>", provider.GetDocumentMetaInfo(handle, "properties"));
            Assert.Equal(string.Empty, provider.GetDocumentMetaInfo(handle, "fnsxml-export"));
            Assert.Throws<TemplateException>(() => provider.GetDocumentMetaInfo("0000000_0.00.zip", "properties"));
        }
    }
}
