using System.IO;
using System.Linq;
using System.Xml.XPath;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Attachments;
using RalleTro.WELTERIX.DocEngine.TemplateProperties.MetaInfo;
using Xunit;

namespace WELTERIX.DocEngine.Tests.Core
{
    public class RepresentationTests
    {
        private const string Xml =
            "<document><group name=\"Файл\"><group name=\"Пакет\">" +
            "<group name=\"[0]\"><data name=\"Титул\">X</data></group>" +
            "<group name=\"[1]\"><data name=\"Титул\">Y</data></group>" +
            "</group><data name=\"ИдФайл\">F1</data></group></document>";

        [Fact]
        public void ReadsValuesByPath()
        {
            var representation = XmlRepresentation.Create("1151001_5.04.zip", Xml);

            Assert.Equal("X", representation.GetValue(DataPath.Parse("/Файл/Пакет/[0]/Титул")));
            Assert.Equal(new[] { "X", "Y" }, representation.GetValues(DataPath.Parse("/Файл/Пакет/[*]/Титул")).ToArray());
            Assert.True(representation.HasPath(DataPath.Parse("/Файл/ИдФайл")));
            Assert.False(representation.HasPath(DataPath.Parse("/Файл/Нет")));
            Assert.Equal(2, representation.GetChildCount(DataPath.Parse("/Файл/Пакет")));
            Assert.Null(representation.GetValue(DataPath.Parse("/Файл/Нет")));
            var navigatorRepresentation = XmlRepresentation.Create("h", new XPathDocument(new StringReader(Xml)).CreateNavigator());
            Assert.Equal(2, navigatorRepresentation.GetChildCount(DataPath.Parse("/Файл/Пакет")));
            Assert.Equal(-1, navigatorRepresentation.GetChildCount(DataPath.Parse("/Файл/Нет")));
        }

        [Fact]
        public void EditsAreReadBack()
        {
            var representation = XmlRepresentation.CreateEditable("h", Xml);
            var package = DataPath.Parse("/Файл/Пакет");

            representation.SetDataValue(DataPath.Parse("/Файл/Пакет/[1]/Титул"), "Z");
            int added = representation.AppendEmptyIndexedGroup(package);
            representation.SetDataValue(DataPath.Parse("/Файл/Пакет/[2]/Титул"), "W");
            representation.RemoveIndexedChild(package, 0);

            Assert.Equal(2, added);
            Assert.Equal("Z", representation.GetValue(DataPath.Parse("/Файл/Пакет/[0]/Титул")));
            Assert.Equal("W", representation.GetValue(DataPath.Parse("/Файл/Пакет/[1]/Титул")));
            Assert.Equal(2, representation.GetChildCount(package));
        }

        [Fact]
        public void TemplatePropertyIsReadThroughItsPath()
        {
            var properties = new TemplatePropertiesMetaInfo();
            properties.Initialize("<TemplatePropertiesDefinition><Property><Name>ИдФайла</Name><Value>/Файл/ИдФайл</Value></Property>" +
                                  "<Property><Name>Пустое</Name><Value></Value></Property></TemplatePropertiesDefinition>");
            var representation = XmlRepresentation.Create("h", Xml);

            Assert.Equal("F1", representation.GetPropertyValue(properties, "ИдФайла"));
            Assert.Null(representation.GetPropertyValue(properties, "Пустое"));
        }

        [Fact]
        public void AttachmentIsAddedAndReadBack()
        {
            var representation = XmlRepresentation.CreateEmptyEditable("h");
            representation.AddAttachment(new Attachment { FileName = "a.txt", Data = new byte[] { 1, 2, 3 } }, "Вложения/Файл");
            var navigator = new XPathDocument(new StringReader(representation.ToString())).CreateNavigator();
            var copy = XmlRepresentation.CreateEditable(XmlRepresentation.Create("h", navigator));

            var attachment = representation.GetAttachments("Вложения/Файл").Single();

            Assert.Equal("a.txt", attachment.FileName);
            Assert.Equal(new byte[] { 1, 2, 3 }, attachment.Data);
            Assert.Equal("a.txt", copy.GetAttachments("/Вложения/Файл").Single().FileName);
            Assert.Single(XmlRepresentation.Create("h", navigator).GetAttachments("/Вложения/Файл"));
        }
    }
}
