/*
 * Exercises identifying form code and version from XML and text inputs, choosing the importer of
 * the matching template zip, and resolving subscriber properties by name. The constructor writes
 * template zips named form code, underscore, version. That is the handle the recognizer is
 * expected to return for a file with that code and version. One template maps the XML file and one
 * maps the text file. The third has only properties and no import meta-info, so recognizing a file
 * that points at it must throw.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Jalmevo.WELTERIX.DocEngineProviders;
using Jalmevo.WELTERIX.KndVersionIdentification;
using RalleTro.WELTERIX.Common.BE;
using RalleTro.WELTERIX.CRM.BE;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsXml;
using RalleTro.WELTERIX.DocEngine.Transformation.TemplateRecognition;
using Xunit;

namespace WELTERIX.DocEngine.Tests.Recognition
{
    public class RecognitionTests
    {
        /// <summary>
        /// Encoded in windows-1251 to match its own XML declaration; the form code sits on the
        /// nested Документ element and the version on the root.
        /// </summary>
        private static readonly byte[] XmlFile = Encoding.GetEncoding(1251).GetBytes(
            "<?xml version=\"1.0\" encoding=\"windows-1251\"?><Файл ИдФайл=\"NO_1\" ВерсФорм=\"5.04\"><Документ КНД=\"1151001\"/></Файл>");

        /// <summary>
        /// Encoded in cp866, the encoding the text template's import declares; key:value lines sit
        /// between @@@ markers.
        /// </summary>
        private static readonly byte[] TxtFile = Encoding.GetEncoding(866).GetBytes(
            "@@@\r\nКНД:1151002\r\nИНН:7701000000\r\nВерсФорм:5.01\r\n@@@\r\n");

        public RecognitionTests()
        {
            TemplateStore.Write("1151001_5.04.zip", new Dictionary<string, string>
            {
                { "fnsxml-import", "<DocumentTransformation><Content><SourceNode Pattern=\"/Файл/@ИдФайл\">" +
                                   "<TargetNode TargetPath=\"/Файл/ИдФайл\"/></SourceNode></Content></DocumentTransformation>" }
            });
            TemplateStore.Write("1151002_5.01.zip", new Dictionary<string, string>
            {
                { "properties", "<TemplatePropertiesDefinition><Property><Name>Импорт.Настройки.ВыборочныйИмпорт</Name>" +
                                "<Value>true</Value></Property></TemplatePropertiesDefinition>" },
                { "fnstxt-import", "<DocumentTransformation><Encoding>cp866</Encoding><Content>" +
                                   "<SourceNode Pattern=\"КНД\"><TargetNode TargetPath=\"/Файл/КНД\"/></SourceNode>" +
                                   "<SourceNode Pattern=\"ВерсФорм\"><TargetNode TargetPath=\"/Файл/ВерсФорм\"/></SourceNode>" +
                                   "</Content></DocumentTransformation>" }
            });
            // Holds properties only; the rejection test relies on the missing import meta-info.
            TemplateStore.Write("1151003_5.04.zip", new Dictionary<string, string> { { "properties", "<TemplatePropertiesDefinition/>" } });
        }

        [Fact]
        public void IdentifiesKndAndVersionOfXmlAndTxt()
        {
            var manager = KndVersionIdentificateManager.Instance;

            // The second argument is true for the XML bytes and false for the text bytes.
            var xml = manager.GetDocumentStructure(XmlFile, true);
            Assert.Equal("1151001", xml.GetParamValue("KND"));
            Assert.Equal("5.04", xml.GetParamValue("VersForm"));
            var txt = manager.GetDocumentStructure(TxtFile, false);
            Assert.Equal("1151002", txt.GetParamValue("KND"));
            Assert.Equal("5.01", txt.GetParamValue("VersForm"));
            // An XML root the identifier does not know yields a structure with a null Definition
            // rather than an exception.
            Assert.Null(manager.GetDocumentStructure(Encoding.GetEncoding(1251).GetBytes("<Другой/>"), true).Definition);
        }

        [Fact]
        public void RecognizerReturnsImporterOfTheTemplate()
        {
            ITemplateRecognizer recognizer = TemplateRecognizerFactory.Instance.GetProvider();
            TransformationProtocol protocol;

            var xmlImporter = recognizer.Recognize("NO_TEST.xml", XmlFile);
            Assert.IsType<FnsXmlImporter>(xmlImporter);
            Assert.Equal("1151001_5.04.zip", xmlImporter.TemplateHandle);
            // Importing with the recognized template's fnsxml-import copies the ИдФайл attribute
            // to /Файл/ИдФайл.
            Assert.Equal("NO_1", xmlImporter.Import(out protocol).GetValue(DataPath.Parse("/Файл/ИдФайл")));

            var txtImporter = recognizer.Recognize("NO_TEST.txt", TxtFile);
            Assert.IsType<FnsTxtImporter>(txtImporter);
            var txt = txtImporter.Import(out protocol);
            Assert.Equal(TransformationStatus.TransformationOK, protocol.Status);
            Assert.Equal("5.01", txt.GetValue(DataPath.Parse("/Файл/ВерсФорм")));
        }

        [Fact]
        public void UnknownFormatAndTemplateWithoutImportAreRejected()
        {
            ITemplateRecognizer recognizer = TemplateRecognizerFactory.Instance.GetProvider();

            // An unsupported format yields null. A recognized file whose template has no import
            // meta-info throws IncorrectMetaInfoException.
            Assert.Null(recognizer.Recognize("report.pdf", new byte[] { 0x25, 0x50, 0x44, 0x46 }));
            Assert.Throws<IncorrectMetaInfoException>(() =>
                recognizer.Recognize("NO_TEST.xml", Encoding.GetEncoding(1251).GetBytes(
                    "<?xml version=\"1.0\" encoding=\"windows-1251\"?><Файл ВерсФорм=\"5.04\"><Документ КНД=\"1151003\"/></Файл>")));
        }

        [Fact]
        public void AbonentPropertiesResolveByName()
        {
            var abonent = new Abonent { Inn = "7701000000", Kpp = "770101001", LegalFormType = AbonentLegalFormTypes.ul };

            // Names are matched as given here (INN, Kpp, UsedULLegalForm). The legal form ul
            // yields "True", and an unknown name yields an empty string rather than an exception.
            Assert.Equal("7701000000", NsiAbonent.Resolve(abonent, "INN"));
            Assert.Equal("770101001", NsiAbonent.Resolve(abonent, "Kpp"));
            Assert.Equal("True", NsiAbonent.Resolve(abonent, "UsedULLegalForm"));
            Assert.Equal(string.Empty, NsiAbonent.Resolve(abonent, "Нет"));
        }

        /// <summary>
        /// Test double of IAbonent; the test sets only Inn, Kpp and LegalFormType.
        /// </summary>
        private class Abonent : IAbonent
        {
            public Guid Id { get; set; }
            public string Inn { get; set; }
            public string Kpp { get; set; }
            public string Name { get; set; }
            public AbonentLegalFormTypes? LegalFormType { get; set; }
            public string PfrRegNumber { get; set; }
            public string FssRegNumber { get; set; }
            public Guid OperatorUpfrId { get; set; }
            public Guid OperatorFssId { get; set; }
            public Guid OperatorIfnsId { get; set; }
            public Guid OperatorTogsId { get; set; }
            public bool? IsBalanceSateOk { get; set; }
            public bool? IsReferentOnly { get; set; }
            public AbonentTaxationTypes TaxationType { get; set; }
        }
    }
}
