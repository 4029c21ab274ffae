using System;
using System.IO;
using System.Text;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsXml;
using RalleTro.WELTERIX.DocEngine.Transformation.TemplateRecognition;

namespace Example
{
    /// <summary>
    /// Example &lt;input file&gt; &lt;output file&gt;: recognizes the input's template (providers
    /// registered in App.config), imports it and exports it as the template's export meta-info says.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: Example <input file> <output file>");
                return 2;
            }
            try
            {
                FileImporterBase importer = TemplateRecognizerFactory.Instance.GetProvider()
                    .Recognize(Path.GetFileName(args[0]), File.ReadAllBytes(args[0]));
                if (importer == null)
                {
                    Console.Error.WriteLine("No template recognized for " + args[0]);
                    return 1;
                }
                Console.WriteLine("Template: " + importer.TemplateHandle);

                TransformationProtocol protocol;
                XmlRepresentation representation = importer.Import(out protocol);
                foreach (TransformationMessage error in protocol.Errors)
                {
                    Console.WriteLine("Error: " + error.MessageText);
                }
                foreach (TransformationMessage warning in protocol.Warnings)
                {
                    Console.WriteLine("Warning: " + warning.MessageText);
                }
                if (protocol.Status == TransformationStatus.TransformationFail)
                {
                    Console.Error.WriteLine("Import failed");
                    return 1;
                }

                var metaInfoTypes = MetaInfoProviderFactory.GetInstance().GetProvider().GetTemplateMetaInfoTypeHandles(importer.TemplateHandle);
                TextExporterBase exporter = metaInfoTypes.Contains("fnsxml-export") ? new FnsXmlExporter()
                    : metaInfoTypes.Contains("fnstxt-export") ? (TextExporterBase)new FnsTxtExporter() : null;
                if (exporter == null)
                {
                    Console.Error.WriteLine("The template has no export meta-info");
                    return 1;
                }
                string fileName;
                Encoding encoding;
                using (var output = File.Create(args[1]))
                {
                    exporter.Export(representation, output, out fileName, out encoding);
                }
                Console.WriteLine("Exported {0} ({1}) to {2}", fileName, encoding.WebName, args[1]);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
