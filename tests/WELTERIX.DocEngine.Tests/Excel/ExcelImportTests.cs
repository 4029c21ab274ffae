using System;
using System.Collections.Generic;
using Jalmevo.WELTERIX.DocEngine.Interaction.Exceptions;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation;
using RalleTro.WELTERIX.DocEngine.Transformation.Excel;
using RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL;
using RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager;
using Xunit;

namespace WELTERIX.DocEngine.Tests.Excel
{
    public class ExcelImportTests
    {
        internal const string Handle = "7700001_1.00.zip";

        private const string MetaInfo =
            "<DocumentTransformation><Content><Page>" +
            "<AnchorFields><AnchorField AnchorPath=\"A1\"><Value>Реестр</Value></AnchorField></AnchorFields>" +
            "<RowCountRules CheckRowCountNeeded=\"true\" HeaderRowsSize=\"4\"/>" +
            "<Content>" +
            "<TargetNode TargetPath=\"Организация\"><Source SourcePath=\"B1\"/></TargetNode>" +
            "<TargetNode TargetPath=\"Лист\"><Source SourcePath=\"A3;[[SHEETNAME]]\"/></TargetNode>" +
            "<ArrayElements TargetPath=\"Строки\"><ArrayElement StartPos=\"5\" Step=\"1\" Quantity=\"3\">" +
            "<TargetNode TargetPath=\"Наименование\"><Source SourcePath=\"A(*)\"/></TargetNode>" +
            "<TargetNode TargetPath=\"Количество\"><Source SourcePath=\"B(*)\"/></TargetNode>" +
            "</ArrayElement></ArrayElements>" +
            "<TargetNode TargetPath=\"Заполнено\"><Value>${{Если(ПутьСуществует([Организация]), 'да', 'нет')}}</Value></TargetNode>" +
            "</Content></Page></Content></DocumentTransformation>";

        private static readonly object[][] Register =
        {
            new object[] { "Реестр", "ООО Ромашка" },
            new object[0],
            new object[] { "Лист " },
            new object[0],
            new object[] { "Болт", 10 },
            new object[] { "Гайка", 20 },
            new object[] { "Шайба", 30 }
        };

        public ExcelImportTests()
        {
            WriteTemplate();
        }

        internal static void WriteTemplate()
        {
            TemplateStore.Write(Handle, new Dictionary<string, string> { { "excel-import", MetaInfo } });
        }

        private static string Value(XmlRepresentation representation, string path)
        {
            return representation.GetValue(DataPath.Parse(path));
        }

        [Fact]
        public void ImportsWorkbookByTemplate()
        {
            var importer = new ExcelImporter(Handle) { ExcelReader = new ExcelInfragisticsDataManager(Xlsx.Write(("Сведения", Register))) };

            TransformationProtocol protocol;
            var representation = importer.Import(out protocol);

            Assert.Equal("ООО Ромашка", Value(representation, "/Организация"));
            Assert.Equal("Лист Сведения", Value(representation, "/Лист"));
            Assert.Equal("Гайка", Value(representation, "/Строки/[1]/Наименование"));
            Assert.Equal("30", Value(representation, "/Строки/[2]/Количество"));
            Assert.Equal(3, representation.GetChildCount(DataPath.Parse("/Строки")));
            Assert.Equal("да", Value(representation, "/Заполнено"));
        }

        [Fact]
        public void PreOperatedAnchorAndNestedArrayKeepTheirPaths()
        {
            string metaInfo = MetaInfo.Replace("<AnchorField AnchorPath=\"A1\">", "<AnchorField AnchorPath=\"A1\" PreOperated=\"True\">")
                .Replace("Quantity=\"3\">", "Quantity=\"3\"><ArrayElements TargetPath=\"Вложенные\"><ArrayElement StartPos=\"1\" Step=\"1\" Quantity=\"1\">" +
                         "<TargetNode TargetPath=\"Лист\"><Source SourcePath=\"C(*)\"/></TargetNode></ArrayElement></ArrayElements>");
            TemplateStore.Write("7700003_1.00.zip", new Dictionary<string, string> { { "excel-import", metaInfo } });
            var importer = new ExcelImporter("7700003_1.00.zip") { ExcelReader = new ExcelInfragisticsDataManager(Xlsx.Write(("Сведения", Register))) };

            TransformationProtocol protocol;
            var representation = importer.Import(out protocol);

            Assert.Equal("ООО Ромашка", Value(representation, "/Организация"));
            Assert.Equal("Гайка", Value(representation, "/Строки/[1]/Наименование"));
            Assert.Equal("30", Value(representation, "/Строки/[2]/Количество"));
        }

        [Fact]
        public void SheetWithoutAnchorIsNotReadAndTooManyRowsFail()
        {
            var other = new ExcelImporter(Handle) { ExcelReader = new ExcelInfragisticsDataManager(Xlsx.Write(("Сведения", new[] { new object[] { "Другое", "ООО Ромашка" } }))) };
            var tooLong = new ExcelImporter(Handle) { ExcelReader = new ExcelInfragisticsDataManager(Xlsx.Write(("Сведения", Register))), MaxRowCount = 2 };

            TransformationProtocol protocol;
            var representation = other.Import(out protocol);

            Assert.Null(Value(representation, "/Организация"));
            Assert.Empty(protocol.Errors);
            var error = Assert.Throws<ExcelImportException>(() => tooLong.Import(out protocol));
            Assert.Equal("Превышено максимально допустимое количество строк в книге Excel", error.Message);
        }

        [Fact]
        public void ImportsFromSeveralWorkbooksAsOne()
        {
            var cover = new ExcelInfragisticsDataManager(Xlsx.Write(("Обложка", new[] { new object[] { "Обложка" } })));
            var register = new ExcelInfragisticsDataManager(Xlsx.Write(("Прочее", new object[0][]), ("Сведения", Register)));
            var reader = new MultipleFilesExcelReader(new[] { cover, register });
            var importer = new ExcelImporter(Handle) { ExcelReader = reader };

            TransformationProtocol protocol;
            var representation = importer.Import(out protocol);

            Assert.Equal(3, reader.GetSheetsCount());
            Assert.Equal("Лист Сведения", Value(representation, "/Лист"));
            Assert.Throws<ArgumentOutOfRangeException>(() => reader.GetSheet(4));
        }

        [Fact]
        public void ValueGetterReadsCellPaths()
        {
            var reader = new ExcelInfragisticsDataManager(Xlsx.Write(("Данные", new[]
            {
                new object[] { "1", "x", "2" },
                new object[] { "x", "x", "x" },
                new object[] { "3", "x", "4" },
                new object[] { 12.6, new DateTime(2023, 3, 15) }
            })));
            var getter = new ExcelValueGetter(reader, reader.GetSheet(1));

            Assert.Equal("1234", getter.GetValue("A1:C3(2,2)"));
            Assert.Equal("13", getter.GetValue("A4;[[ROUND]]"));
            Assert.Equal("№ 2", getter.GetValue("'№ ';C1"));
            Assert.Equal("15.03.2023", getter.GetValue("B1", 3));
        }
    }
}
