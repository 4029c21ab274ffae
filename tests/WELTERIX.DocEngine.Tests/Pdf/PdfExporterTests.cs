/*
 * Checks how the PDF exporter treats a template depending on whether its zip holds a printable
 * page meta-info. One template carries PrintablePage_1.xaml and the other only properties. xUnit
 * builds a new instance for each test, so the constructor rewrites both zips through TemplateStore
 * before every test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF;
using Xunit;

namespace WELTERIX.DocEngine.Tests.Pdf
{
    public class PdfExporterTests
    {
        private const string Printable = "9901001_1.00.zip";
        private const string NotPrintable = "9901002_1.00.zip";

        public PdfExporterTests()
        {
            TemplateStore.Write(Printable, new Dictionary<string, string> { { "PrintablePage_1.xaml", "<Page/>" } });
            TemplateStore.Write(NotPrintable, new Dictionary<string, string> { { "properties", "<Properties/>" } });
        }

        [Fact]
        public void ContainsPrintableMetaInfoLooksForPrintablePages()
        {
            Assert.True(new PdfExporter().ContainsPrintableMetaInfo(Printable));
            Assert.False(new PdfExporter().ContainsPrintableMetaInfo(NotPrintable));
        }

        [Fact]
        public void ExportOfTemplateWithoutPrintablePagesRegistersError()
        {
            var protocol = new TransformationProtocol();
            var target = new MemoryStream();

            // Exporting a document bound to the template without pages must fail before any
            // output: the protocol holds exactly one error, the status is failed and the target
            // stream stays empty.
            new PdfExporter().Export(new[] { XmlRepresentation.Create(NotPrintable, "<document/>") }, target, protocol, null);

            var error = Assert.IsType<PrintableExportError>(protocol.Errors.Single());
            Assert.Equal(PrintableExportErrorType.WpfPagesNotFound, error.ErrorType);
            Assert.Equal(TransformationStatus.TransformationFail, protocol.Status);
            Assert.Equal(0, target.Length);
        }
    }
}
