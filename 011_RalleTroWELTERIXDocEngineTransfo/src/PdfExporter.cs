/*
 * Exports a list of XML representations to a PDF stream in three stages, either on the calling
 * thread or through an STA runner. Stage 1 parses each representation's printable XAML pages.
 * Stage 2 builds a printable document model from those pages, and Stage 3 renders the model into
 * the target stream. Every stage records its errors in one ErrorRegistry bound to the protocol,
 * and a stage runs only while no error has been registered. Progress is reported on a 1000-step
 * scale.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using RalleTro.WELTERIX.DocEngine.ExLang;
    using RalleTro.WELTERIX.DocEngine.ExLang.Providers;
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1;
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2;
    using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3;
    using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;
	using RalleTro.WELTERIX.DocEngine;

    public class PdfExporter : BinaryExporterBase {
        /// <summary>
        /// Meta-info type handles whose names start with this prefix count as printable forms in
        /// ContainsPrintableMetaInfo.
        /// </summary>
        private const string PrintableMetaInfoPrefix = "PrintablePage_";

        // Могут быть изменены без последствий для пользователей API.
        private const double Stage1PercentPart = 0.2;
        private const double Stage2PercentPart = 0.2;
        /// <summary>
        /// Stage 3's share is handed to the page generator through PartialProcessProgress, while
        /// the Stage 1 and Stage 2 shares are applied directly in DoExport.
        /// </summary>
        private const double Stage3PercentPart = 0.6;

        /// <summary>
        /// When true, Export hands the work to CrossThreadRunner.RunInSTA instead of running it on
        /// the calling thread.
        /// </summary>
        private readonly bool _forceSta;
        /// <summary>
        /// Created on first use by the XamlProcessor property and then reused by every later export
        /// on this instance.
        /// </summary>
        private XamlProcessor _xamlProcessorInstance;

        public PdfExporter()
            : this(false) {
        }

        public PdfExporter(bool forceSta) {
            this._forceSta = forceSta;
        }

        private static IExpressionFactoryProvider CreateDefaultExpressionFactoryProvider() {
            return new SingleThreadExpressionFactoryPerResolveProvider();
        }

        private static IExpressionFactory GetExpressionFactory() {
            return GetExpressionFactoryProvider().GetExpressionFactory();
        }

        /// <summary>
        /// Asks the shared ExpressionFactoryProviderFactory instance for a provider, passing
        /// CreateDefaultExpressionFactoryProvider, which builds a
        /// SingleThreadExpressionFactoryPerResolveProvider.
        /// </summary>
        private static IExpressionFactoryProvider GetExpressionFactoryProvider() {
            return ExpressionFactoryProviderFactory.GetInstance().GetProvider(CreateDefaultExpressionFactoryProvider);
        }

        public override void Export(IList<XmlRepresentation> source, Stream targetStream, TransformationProtocol protocol, IProcessProgress processProgress) {
            // A null processProgress is replaced with NullProcessProgress, so later code can
            // report progress without null checks.
            if (processProgress == null) {
                processProgress = new NullProcessProgress();
            }

            // The four arguments are packed into one PdfExportParameters object because the STA
            // path calls the single-argument DoExport(object) overload.
            if (this._forceSta) {
                var runner = new CrossThreadRunner();
                var obj = new PdfExportParameters {
                        Source = source, 
                        TargetStream = targetStream, 
                        Protocol = protocol, 
                        ProcessProgress = processProgress
                };
                runner.RunInSTA(this.DoExport, obj);
            }
            else {
                this.DoExport(source, targetStream, protocol, processProgress);
            }
        }

        /// <summary>
        /// Unpacks the parameters for the STA path; an argument that is not a PdfExportParameters,
        /// including null, makes the call do nothing.
        /// </summary>
        private void DoExport(object obj) {
            var param = obj as PdfExportParameters;
            if (param != null) {
                this.DoExport(param.Source, param.TargetStream, param.Protocol, param.ProcessProgress);
            }
        }

        /// <summary>
        /// The argument checks throw before the try block, so they reach the caller of this method;
        /// any later exception is caught and recorded in the protocol instead.
        /// </summary>
        private void DoExport(IList<XmlRepresentation> source, Stream targetStream, TransformationProtocol protocol, IProcessProgress processProgress) {
            // An empty list or a null first entry is rejected; null entries after the first are
            // not checked here.
            if (source == null || source.Count == 0 || source[0] == null) {
                throw new ArgumentNullException("source", "Xml-Representation содержит пустое значение");
            }

            if (targetStream == null) {
                throw new ArgumentNullException("targetStream", "Поток для вывода документа PDF содержит пустое значение");
            }

            if (protocol == null) {
                throw new ArgumentNullException("protocol", "Протокол экспорта содержит пустое значение. Параметр: protocol");
            }

            // Every stage writes to this single registry. HasErrors decides whether the next stage
            // runs, and SetProtocolStatus is called once at the end.
            var errorRegistry = new ErrorRegistry(protocol);
            try {
                processProgress.StepCount = 1000;
                processProgress.CompletedSteps = 0;

                // Prepare(null) runs before Stage 1 and counts as the first 1% of progress: with
                // 1000 steps, CompletedSteps becomes 10.
                this.Prepare(null);
                processProgress.CompletedSteps = (int)(processProgress.StepCount * 0.01);

                // Stage 1
                var stage1Results = this.PerformStage1(source, errorRegistry);
                // This line sets the value rather than adding to it, so the 10 steps for Prepare
                // are absorbed. 1000 * 0.2 gives 200, and Stage 2 then adds 200 to reach 400.
                processProgress.CompletedSteps = (int)(processProgress.StepCount * Stage1PercentPart);
                if (!errorRegistry.HasErrors()) {
                    // Stage 2
                    var stage2Result = this.PerformStage2(stage1Results, errorRegistry);
                    processProgress.CompletedSteps += (int)(processProgress.StepCount * Stage2PercentPart);
                    // An empty model is registered as NoDataToPrint, and the HasErrors check that
                    // follows then skips Stage 3.
                    if (stage2Result.PrintableDocument.Pages.Count == 0) {
                        errorRegistry.RegisterError("Документ не содержит данных для печати", "Документ не содержит данных для печати", this.ToString(), null, PrintableExportErrorType.NoDataToPrint);
                    }

                    if (!errorRegistry.HasErrors()) {
                        // Stage3
                        this.PerformStage3(stage2Result, targetStream, errorRegistry, processProgress);
                    }
                }

                // This line is also reached when a stage was skipped because of errors, so
                // progress ends at 1000 unless an exception is thrown.
                processProgress.CompletedSteps = processProgress.StepCount;
            }
            catch (Exception ex) {
                // The inner exception's text is passed separately as the second argument; an
                // exception without an inner exception passes an empty string.
                var innerEx = string.Empty;
                if (ex.InnerException != null) {
                    innerEx = ex.InnerException.ToString();
                }

                errorRegistry.RegisterError(ex.ToString(), innerEx, "");
            }

            errorRegistry.SetProtocolStatus();
        }

        /// <summary>
        /// Builds one Stage1Result per representation, in source order, from the pages parsed out
        /// of its template. Errors for single pages go to the registry, and the remaining pages are
        /// still returned.
        /// </summary>
        private IList<Stage1Result> PerformStage1(IEnumerable<XmlRepresentation> source, ErrorRegistry errorRegistry) {
            return (from rep in source
                   select new Stage1Result(
                       rep,
                       this.XamlProcessor.ProcessXamlMetaInfo(rep.TemplateHandle, errorRegistry))).ToList();
        }

        private XamlProcessor XamlProcessor {
            get { return _xamlProcessorInstance ?? (_xamlProcessorInstance = new XamlProcessor()); }
        }

        private Stage2Result PerformStage2(IList<Stage1Result> stage1Results, ErrorRegistry errorRegistry) {
            // A new builder and expression factory are created for each export, and the layout
            // policy is chosen by the type argument.
            var printableModelBuilder = new PrintableModelBuilder<DefaultLayoutPolicy>(GetExpressionFactory());
            return printableModelBuilder.BuildPrintableModel(stage1Results, errorRegistry);
        }

        private IPdfDocumentGenerator CreatePdfDocumentGenerator() {
            // A split threshold of zero or less selects the direct generator; any positive value,
            // for example 50, builds the partial generator with that threshold.
            if (DocEngineConfiguration.Settings.PdfDocumentSplitTreshold <= 0) {
                return new PdfDocumentDirectGenerator();
            }

            return new PdfDocumentPartialGenerator(DocEngineConfiguration.Settings.PdfDocumentSplitTreshold);
        }

        private void PerformStage3(Stage2Result stage2Result, Stream targetStream, ErrorRegistry errorRegistry, IProcessProgress processProgress) {
            var renderingItem = this.CreatePdfDocumentGenerator();
            try {
                // Wraps the shared progress with Stage 3's 0.6 share, and the generator reports
                // its own progress into that share.
                var processPartialProgress = new PartialProcessProgress(processProgress, Stage3PercentPart);
                renderingItem.Generate(stage2Result.PrintableDocument, targetStream, processPartialProgress);
            }
            catch (Exception ex) {
                errorRegistry.RegisterError("Ошибка генерации документа PDF", ex.ToString(), "", "");
            }
        }

        /// <summary>
        /// Throws for a null handle, prepares for that template and returns true when any of its
        /// meta-info type handles starts with PrintablePage_. For example, PrintablePage_1.xaml
        /// gives true, and a template without such handles gives false.
        /// </summary>
        public bool ContainsPrintableMetaInfo(string templateHandle) {
            if (templateHandle == null) throw new ArgumentNullException("templateHandle");

            this.Prepare(templateHandle);

            var metaInfoTypeHandles = this.MetaInfoProvider.GetTemplateMetaInfoTypeHandles(templateHandle);
            return metaInfoTypeHandles.Any(metaInfoName => metaInfoName.StartsWith(PrintableMetaInfoPrefix));
        }
    }
}
