using System.IO;
using System.Text;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation;
using RalleTro.WELTERIX.DocEngine.Transformation.Excel;
using RalleTro.WELTERIX.DocEngine.Transformation.Excel.Recognizer;
using Xunit;

namespace WELTERIX.DocEngine.Tests.Excel
{
    public class ExcelRecognizerTests
    {
        /// <summary>
        /// A host's recognizer, with the identification XML it ships.
        /// </summary>
        private class RegisterRecognizer : ExcelTemplateRecognizer
        {
            public override Stream GetIdentificateStream()
            {
                return new MemoryStream(Encoding.UTF8.GetBytes(
                    "<ExcelTemplateIdentification>" +
                    "<Document Name=\"Реестр\" KND=\"7700001\" Version=\"1.00\">" +
                    "<AnchorField AnchorPath=\"A1\"><Value>Реестр</Value></AnchorField>" +
                    "<AnchorField AnchorPath=\"C1\"><Value>форма 1</Value></AnchorField>" +
                    "</Document></ExcelTemplateIdentification>"));
            }
        }

        private class InventoryRecognizer : ExcelTemplateRecognizer
        {
            public override Stream GetIdentificateStream()
            {
                return new MemoryStream(Encoding.UTF8.GetBytes(
                    "<ExcelTemplateIdentification><Document Name=\"Опись\" KND=\"7700002\" Version=\"2.00\"/></ExcelTemplateIdentification>"));
            }
        }

        private static byte[] Workbook(params object[] firstRow)
        {
            return File.ReadAllBytes(Xlsx.Write(("Лист1", new[] { new object[0] }), ("Сведения", new[] { firstRow })));
        }

        [Fact]
        public void IdentificationRecognizerGivesImporterOfMatchingWorkbook()
        {
            ExcelImportTests.WriteTemplate();
            var recognizer = new RegisterRecognizer();

            var importer = recognizer.Recognize("реестр.xlsx", Workbook("Реестр", "ООО Ромашка", " форма 1 "));
            TransformationProtocol protocol;
            var representation = importer.Import(out protocol);

            Assert.IsType<ExcelImporter>(importer);
            Assert.Equal(ExcelImportTests.Handle, importer.TemplateHandle);
            Assert.Equal("ООО Ромашка", representation.GetValue(DataPath.Parse("/Организация")));
            Assert.Null(recognizer.Recognize("реестр.xlsx", Workbook("Реестр", "ООО Ромашка", "форма 2")));
        }

        [Fact]
        public void EachRecognizerUsesItsOwnIdentification()
        {
            Assert.NotNull(new RegisterRecognizer().Recognize("реестр.xlsx", Workbook("Реестр", "ООО Ромашка", "форма 1")));

            Assert.Equal("7700002_2.00.zip", new InventoryRecognizer().Recognize("опись.xlsx", Workbook("Опись")).TemplateHandle);
        }

        [Fact]
        public void FixedFieldRecognizerTakesTemplateFromFirstCell()
        {
            var recognizer = new ExcelFixedFieldTemplateRecognizer();

            var importer = recognizer.Recognize("реестр.xlsx", File.ReadAllBytes(Xlsx.Write(("Лист1", new[] { new object[] { "7700001_1.00.zip" } }))));

            Assert.IsType<ExcelImporter>(importer);
            Assert.Equal("7700001_1.00.zip", importer.TemplateHandle);
            Assert.Null(recognizer.Recognize("реестр.xlsx", File.ReadAllBytes(Xlsx.Write(("Лист1", new[] { new object[] { null, "7700001_1.00.zip" } })))));
        }
    }
}
