using System.Collections.Generic;
using System.IO;
using System.Text;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt;
using Xunit;

namespace WELTERIX.DocEngine.Tests.FnsTxt
{
    public class FnsTxtImportTests
    {
        private const string ImportTemplate =
            "<DocumentTransformation><Encoding>windows-1251</Encoding><Content>" +
            "<SourceNode Pattern=\"ИдФайл\"><TargetNode TargetPath=\"/Файл/ИдФайл\"/></SourceNode>" +
            "<SourceNode Pattern=\"Титул\"><TargetNode TargetPath=\"/Файл/Титул\"/>" +
            "<TargetNode TargetPath=\"/Файл/Метка\"><Value>${{ 'T-' + @Вход }}</Value></TargetNode></SourceNode>" +
            "<RepeatableGroup TargetGroup=\"/Файл/Строки\"><FirstKey Pattern=\"Строка\"/><Content>" +
            "<SourceNode Pattern=\"Строка\"><TargetNode TargetPath=\"Номер\"/></SourceNode>" +
            "<SourceNode Pattern=\"Сумма\"><TargetNode TargetPath=\"Сумма\"/></SourceNode>" +
            "</Content></RepeatableGroup>" +
            "<SourceNode Pattern=\"Примечание\" Optional=\"true\"><IfNotFound>нет</IfNotFound><TargetNode TargetPath=\"/Файл/Прим\"/></SourceNode>" +
            "</Content></DocumentTransformation>";

        private const string Input = "@@@\r\nИдФайл:NO_1\r\n###\r\nТитул:X\r\n===\r\nСтрока:1\r\nСумма:10\r\nСтрока:2\r\nСумма:20\r\n@@@\r\n";

        private static readonly string Handle = TemplateStore.Write("9900401_1.00.zip", new Dictionary<string, string>
        {
            { "fnstxt-import", ImportTemplate },
            { "fnstxt-through-import", ImportTemplate.Replace("/Файл/Метка", "/Файл/Сквозной") }
        });

        private static XmlRepresentation Import(string text, TextImporterOptions options, out TransformationProtocol protocol,
            bool throughImport = false)
        {
            var importer = new FnsTxtImporter(Handle, options, new MemoryStream(Encoding.GetEncoding(1251).GetBytes(text)), "NO_1.txt");
            importer.SetThroughImportUsage(throughImport);
            return importer.Import(out protocol);
        }

        private static string Value(XmlRepresentation representation, string path)
        {
            return representation.GetValue(DataPath.Parse(path));
        }

        [Fact]
        public void ImportsKeysAndRepeatableGroup()
        {
            TransformationProtocol protocol;
            var result = Import(Input, new TextImporterOptions(), out protocol);

            Assert.Equal(TransformationStatus.TransformationOK, protocol.Status);
            Assert.Equal("NO_1", Value(result, "/Файл/ИдФайл"));
            Assert.Equal("T-X", Value(result, "/Файл/Метка"));
            Assert.Equal("1", Value(result, "/Файл/Строки/[0]/Номер"));
            Assert.Equal("20", Value(result, "/Файл/Строки/[1]/Сумма"));
            Assert.Equal(2, result.GetChildCount(DataPath.Parse("/Файл/Строки")));
            Assert.Equal("нет", Value(result, "/Файл/Прим"));
        }

        [Fact]
        public void BadLineAndMissingKeyFailTheProtocol()
        {
            TransformationProtocol protocol;
            Import("ИдФайл:NO_1\r\nмусор\r\n", new TextImporterOptions(), out protocol);
            Assert.Equal(TransformationStatus.TransformationFail, protocol.Status);

            Import("ИдФайл:NO_1\r\n", new TextImporterOptions(), out protocol);
            Assert.Contains("Титул", protocol.Errors[0].MessageText);
        }

        [Fact]
        public void PartialImportTakesKeysOutOfOrder()
        {
            const string shuffled = "Титул:X\r\nИдФайл:NO_1\r\nТитул:Y\r\n";
            TransformationProtocol protocol;

            Import(shuffled, new TextImporterOptions(), out protocol);
            Assert.Equal(TransformationStatus.TransformationFail, protocol.Status);

            var result = Import(shuffled, new TextImporterOptions { PartialImport = true }, out protocol);
            Assert.Equal(TransformationStatus.TransformationOK, protocol.Status);
            Assert.Equal("Y", Value(result, "/Файл/Титул"));
        }

        [Fact]
        public void ThroughImportTemplateIsUsedWhenAsked()
        {
            TransformationProtocol protocol;
            var result = Import(Input, new TextImporterOptions(), out protocol, true);

            Assert.Equal("T-X", Value(result, "/Файл/Сквозной"));
            Assert.Null(Value(result, "/Файл/Метка"));
        }

        [Fact]
        public void CsvLinesAreImportedAsKeys()
        {
            string handle = TemplateStore.Write("9900402_1.00.zip", new Dictionary<string, string>
            {
                { "csv-import", "<DocumentTransformation><Encoding>utf-8</Encoding><Content>" +
                                "<SourceNode Pattern=\"ИНН\"><TargetNode TargetPath=\"/Орг/ИНН\"/></SourceNode>" +
                                "<SourceNode Pattern=\"КПП\"><TargetNode TargetPath=\"/Орг/КПП\"/></SourceNode>" +
                                "<SourceNode Pattern=\"Имя\"><TargetNode TargetPath=\"/Орг/Имя\"/></SourceNode>" +
                                "</Content></DocumentTransformation>" }
            });
            var importer = new CsvImporter(handle, new TextImporterOptions(),
                new MemoryStream(Encoding.UTF8.GetBytes("ИНН=7701000000,КПП=\"770101001\",Имя=\"Иванов, Иван\"\r\n")), "org.csv");

            TransformationProtocol protocol;
            var result = importer.Import(out protocol);

            Assert.Equal("7701000000", Value(result, "/Орг/ИНН"));
            Assert.Equal("770101001", Value(result, "/Орг/КПП"));
            Assert.Equal("Иванов, Иван", Value(result, "/Орг/Имя"));
        }
    }
}
