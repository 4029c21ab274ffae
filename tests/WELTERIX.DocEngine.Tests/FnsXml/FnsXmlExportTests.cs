using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsXml;
using Xunit;

namespace WELTERIX.DocEngine.Tests.FnsXml
{
    public class FnsXmlExportTests
    {
        private const string Handle = "9900501_1.00.zip";

        private const string ExportTemplate =
            "<DocumentTransformation>" +
            "<Precalculation><DefineConstant Name=\"Вид\"><Value>${{ 'А' }}</Value></DefineConstant></Precalculation>" +
            "<StatusTips><Title>Выгрузка</Title><StatusTip><SourceNode DataRef=\"/Файл/ИдФайл\"/></StatusTip></StatusTips>" +
            "<Namespaces><Namespace Prefix=\"xsi\" URI=\"http://www.w3.org/2001/XMLSchema-instance\"/></Namespaces>" +
            "<ProcessingInstructions><ProcessingInstruction Name=\"app\"><Value>v=\"1\"</Value></ProcessingInstruction></ProcessingInstructions>" +
            "<OutputCasing>Upper</OutputCasing>" +
            "<FileName>${{ 'NO_' + @Вид + '.xml' }}</FileName>" +
            "<Encoding>windows-1251</Encoding>" +
            "<Content>" +
            "<TargetNode TargetPath=\"Файл/ИдФайл\" Kind=\"Attribute\"><SourceNode DataRef=\"/Файл/ИдФайл\"/></TargetNode>" +
            "<TargetNode TargetPath=\"Файл/Документ/Наим\"><Value>ооо</Value></TargetNode>" +
            "<TargetNode TargetPath=\"Файл/Документ/Код\" IgnoreCaseCasting=\"true\"><Value>abc</Value></TargetNode>" +
            "<TargetArray SourceGroup=\"/Файл/Строки\" TargetPath=\"Файл/Документ/Строка\"><Content>" +
            "<TargetNode TargetPath=\"Сумма\" Kind=\"Attribute\"><SourceNode DataRef=\"Сумма\"/></TargetNode></Content></TargetArray>" +
            "<Switch><Mode Test=\"${{ @Вид = 'Б' }}\"><TargetNode TargetPath=\"Файл/Режим\"><Value>б</Value></TargetNode></Mode>" +
            "<Default><TargetNode TargetPath=\"Файл/Режим\"><Value>осн</Value></TargetNode></Default></Switch>" +
            "</Content></DocumentTransformation>";

        private static readonly XmlRepresentation Source = XmlRepresentation.Create(Handle,
            "<document><group name=\"Файл\"><data name=\"ИдФайл\">no_1</data><group name=\"Строки\">" +
            "<group name=\"[0]\"><data name=\"Сумма\">10</data></group>" +
            "<group name=\"[1]\"><data name=\"Сумма\">20</data></group></group></group></document>");

        public FnsXmlExportTests()
        {
            TemplateStore.Write(Handle, new Dictionary<string, string> { { "fnsxml-export", ExportTemplate } });
        }

        [Fact]
        public void ExportsElementsAttributesArraysAndSwitch()
        {
            var stream = new MemoryStream();
            string fileName;
            Encoding encoding;

            new FnsXmlExporter().Export(Source, stream, out fileName, out encoding);

            var document = new XmlDocument();
            document.Load(new MemoryStream(stream.ToArray()));
            Assert.Equal("NO_А.xml", fileName);
            Assert.Equal(1251, encoding.CodePage);
            Assert.Equal("v=\"1\"", document.SelectSingleNode("/processing-instruction('app')").Value);
            Assert.Equal("NO_1", document.SelectSingleNode("/Файл/@ИдФайл").Value);
            Assert.Equal("http://www.w3.org/2001/XMLSchema-instance", document.DocumentElement.GetAttribute("xmlns:xsi"));
            Assert.Equal("ООО", document.SelectSingleNode("/Файл/Документ/Наим").InnerText);
            Assert.Equal("abc", document.SelectSingleNode("/Файл/Документ/Код").InnerText);
            Assert.Equal("20", document.SelectNodes("/Файл/Документ/Строка")[1].Attributes["Сумма"].Value);
            Assert.Equal("ОСН", document.SelectSingleNode("/Файл/Режим").InnerText);
        }

        [Fact]
        public void TemplateWithoutExportMetaInfoFails()
        {
            TemplateStore.Write("9900502_1.00.zip", new Dictionary<string, string> { { "fnsxml-import", "<x/>" } });
            string fileName;
            Encoding encoding;

            Assert.Throws<TemplateMetaInfoNotFoundException>(() => new FnsXmlExporter().Export(
                XmlRepresentation.Create("9900502_1.00.zip", "<document/>"), new MemoryStream(), out fileName, out encoding));
        }

        [Fact]
        public void NamespacesAreSkippedWhenNoRootIsWritten()
        {
            TemplateStore.Write("9900503_1.00.zip", new Dictionary<string, string> { { "fnsxml-export", ExportTemplate.Replace(
                ExportTemplate.Substring(ExportTemplate.IndexOf("<Content>")), "<Content></Content></DocumentTransformation>") } });
            var stream = new MemoryStream();
            string fileName;
            Encoding encoding;

            new FnsXmlExporter().Export(XmlRepresentation.Create("9900503_1.00.zip", "<document/>"), stream, out fileName, out encoding);

            Assert.DoesNotContain("xmlns", encoding.GetString(stream.ToArray()));
        }

        [Fact]
        public void StatusTipsAreWrittenToRepresentation()
        {
            var target = XmlRepresentation.CreateEmptyEditable("h");

            new FnsXmlExporter().ExportStatusTips(Source, target);

            Assert.Equal("Выгрузка", target.GetValue(DataPath.Parse("/Файл/Пакет/[0]/Титул")));
            Assert.Equal("no_1", target.GetValue(DataPath.Parse("/Файл/Пакет/[0]/Запись/[0]/Значение")));
        }
    }
}
