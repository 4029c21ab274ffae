using System.Collections.Generic;
using System.IO;
using System.Text;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsXml;
using Xunit;

namespace WELTERIX.DocEngine.Tests.FnsXml
{
    public class FnsXmlImportTests
    {
        private const string Handle = "9900502_1.00.zip";

        private const string ImportTemplate =
            "<DocumentTransformation><Content>" +
            "<SetEnvironmentVariable Name=\"@Версия\" SourceXPath=\"/Файл/@ВерсФорм\"/>" +
            "<SourceNode Pattern=\"/Файл/@ИдФайл\"><TargetNode TargetPath=\"/Файл/ИдФайл\"/>" +
            "<Restriction TreatAsError=\"false\" FailureMessage=\"Версия не 5.05\"><Value>${{ @Версия = '5.05' }}</Value></Restriction></SourceNode>" +
            "<Source><Value>${{ 'версия ' + @Версия }}</Value><TargetNode TargetPath=\"/Файл/Версия\"/></Source>" +
            "<SourceArray SourcePath=\"Файл/Документ/Строка\" TargetGroup=\"/Файл/Строки\"><Content>" +
            "<SourceNode Pattern=\"@Сумма\"><TargetNode TargetPath=\"Сумма\"/></SourceNode></Content></SourceArray>" +
            "</Content></DocumentTransformation>";

        private const string Input =
            "<?xml version=\"1.0\" encoding=\"windows-1251\"?><Файл ИдФайл=\"NO_1\" ВерсФорм=\"5.04\">" +
            "<Документ КНД=\"1151001\"><Строка Сумма=\"10\"/><Строка Сумма=\"20\"/></Документ></Файл>";

        public FnsXmlImportTests()
        {
            TemplateStore.Write(Handle, new Dictionary<string, string>
            {
                { "fnsxml-import", ImportTemplate },
                { "zero-import", "<DocumentTransformation><Content/></DocumentTransformation>" },
                { "pfrtxt-import", "<DocumentTransformation><Encoding>windows-1251</Encoding><Content>" +
                                   "<SourceNode Pattern=\"СНИЛС\"><TargetNode TargetPath=\"/Лицо/СНИЛС\"/></SourceNode>" +
                                   "</Content></DocumentTransformation>" }
            });
        }

        private static XmlRepresentation Import(string input, out TransformationProtocol protocol, string metaInfoXml = null)
        {
            var importer = new FnsXmlImporter(Handle, new TextImporterOptions(),
                new MemoryStream(Encoding.GetEncoding(1251).GetBytes(input)), "NO_1.xml") { MetaInfoXml = metaInfoXml };
            return importer.Import(out protocol);
        }

        [Fact]
        public void ImportsNodesSourcesArraysAndWarns()
        {
            TransformationProtocol protocol;
            var result = Import(Input, out protocol);

            Assert.Equal("NO_1", result.GetValue(DataPath.Parse("/Файл/ИдФайл")));
            Assert.Equal("версия 5.04", result.GetValue(DataPath.Parse("/Файл/Версия")));
            Assert.Equal("20", result.GetValue(DataPath.Parse("/Файл/Строки/[1]/Сумма")));
            Assert.Equal(TransformationStatus.TransformationWarning, protocol.Status);
            Assert.Equal("Версия не 5.05", protocol.Warnings[0].MessageText);
        }

        [Fact]
        public void ErrorRestrictionAndNonXmlFailTheProtocol()
        {
            TransformationProtocol protocol;
            Import(Input, out protocol, ImportTemplate.Replace("TreatAsError=\"false\"", "TreatAsError=\"true\""));
            Assert.Equal(TransformationStatus.TransformationFail, protocol.Status);
            Assert.Equal("Версия не 5.05", protocol.Errors[0].MessageText);

            Import("ИдФайл:NO_1", out protocol);
            Assert.Equal(TransformationStatus.TransformationFail, protocol.Status);
        }

        [Fact]
        public void ZeroImportGivesEmptyCard()
        {
            TransformationProtocol protocol;
            var card = new ZeroImporter(Handle).Import(out protocol);

            Assert.Equal("0", card.GetValue(DataPath.Parse("/Автовычисление/DefaultDocumentAutoCalculation")));
            Assert.Equal("1", card.GetValue(DataPath.Parse(ZeroImporter.ZeroImportIndication)));
        }

        [Fact]
        public void PfrTxtIsImportedWithItsTemplate()
        {
            TransformationProtocol protocol;
            var result = new PfrTxtImporter(Handle, new TextImporterOptions(),
                new MemoryStream(Encoding.GetEncoding(1251).GetBytes("СНИЛС:112-233-445 95\r\n")), "pfr.txt").Import(out protocol);

            Assert.Equal("112-233-445 95", result.GetValue(DataPath.Parse("/Лицо/СНИЛС")));
        }
    }
}
