using System;
using System.IO;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.ExLang;
using RalleTro.WELTERIX.DocEngine.ExLang.Providers;
using RalleTro.WELTERIX.DocEngine.Transformation.TemplateRecognition;

namespace RalleTro.WELTERIX.DocEngine.Transformation
{
    /// <summary>
    /// Базовый класс для загрузки XML-представления данных из текстового документа.
    /// Преобразователь при загрузке уже знает, с каким файлом будет работать.
    /// </summary>
    public abstract class TextImporterBase: FileImporterBase
    {        
        /// <summary>
        /// Создаёт провайдер фабрики функций XML-контекста ExLang.
        /// </summary>
		/// <returns>Созданное объекта во всех случаях</returns>
        protected virtual IExpressionFactoryProvider CreateDefaultExpressionFactoryProvider()
        {
            // Fallback provider used when none is registered. It mirrors the one in
            // TextExporterBase.
            return new SingleThreadExpressionFactoryPerResolveProvider();
        }

        /// <summary>
        /// Получает фабрику выражений, используемую для разрешения выражений ExLang.
        /// </summary>		
        /// <returns>Созданное объекта во всех случаях</returns>
		protected IExpressionFactory GetExpressionFactory()
        {
            // The provider is looked up again on every call.
            return GetExpressionFactoryProvider().GetExpressionFactory();
        }

        private IExpressionFactoryProvider GetExpressionFactoryProvider()
        {
            // Same lookup as in TextExporterBase, using this class's fallback.
            var providerFactory = ExpressionFactoryProviderFactory.GetInstance();

            return providerFactory.GetProvider(CreateDefaultExpressionFactoryProvider);
        }
        
		/// <summary>
		/// Параметры загрузки.
		/// </summary>
		protected readonly TextImporterOptions ImporterOptions = new TextImporterOptions();

        /// <summary>
        /// This constructor validates nothing: source and sourceFileName may be null, and default
        /// options are used.
        /// </summary>
        protected TextImporterBase(string templateHandle, Stream source, string sourceFileName) : base(templateHandle)
        {
            Source = source;
            SourceFileName = sourceFileName;
        }

        /// <summary>
        /// Unlike the constructor above, this one checks its arguments and keeps a copy of the
        /// options.
        /// </summary>
        protected TextImporterBase(string templateHandle, TextImporterOptions options, Stream source, string sourceFileName)
            : base(templateHandle)
        {
            if (options == null)
            {
                throw new ArgumentException("Параметр options не может быть null");
            }
            
            // Copying means that later changes, such as PartialImport being set by GetMetaInfoXml,
            // do not reach the caller's options object.
            ImporterOptions = options.Clone() as TextImporterOptions;

            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (string.IsNullOrEmpty(sourceFileName))
            {
                throw new ArgumentException("The parameter cannot be null or empty", "sourceFileName");
            }

            Source = source;
            SourceFileName = sourceFileName;
        }

		/// <summary>
		/// Поток источника, содержащего данные для разбора (текстовый файл или любой источник, похожи на файл или схож с ним по структуре.
		/// </summary>
        protected Stream Source { get; private set; }
        
        /// <summary>
        /// Имя файла оригинального документа, который требудется загрузить
        /// </summary>
        protected string SourceFileName { get; private set; }

        /// <summary>
        /// Возвращает XML, определяющий шаблон разбора данных файла. 
        /// По умолчанию - информация берется из файлового мета-инфо-провайдера, при необходимости - может быть переопределен.
        /// </summary>
        protected override string GetMetaInfoXml(string templateHandle)
        {
            // Uses the standard template unless the through-import mode has been requested.
            if(!ImporterOptions.UseThroughImportIfPossible)
            {
                return MetaInfoProvider.GetDocumentMetaInfo(templateHandle, ImportMetaInfoTypeHandle);
            }

            // The through-import template is used only when it exists. A null or whitespace result
            // falls back to the standard template.
            var throughXml = MetaInfoProvider.GetDocumentMetaInfo(templateHandle, ThroughImportMetaInfoTypeHandle);

            if(string.IsNullOrWhiteSpace(throughXml))
            {
                return MetaInfoProvider.GetDocumentMetaInfo(templateHandle, ImportMetaInfoTypeHandle);
            }

            // Side effect: choosing the through-import template also switches on partial import,
            // and this stays set for later calls on this importer.
            ImporterOptions.PartialImport = true;

            // Fetches the template a second time instead of reusing throughXml.
            return MetaInfoProvider.GetDocumentMetaInfo(templateHandle, ThroughImportMetaInfoTypeHandle);
        }

        /// <summary>
        /// Must be called before GetMetaInfoXml for it to take effect.
        /// </summary>
        public override void SetThroughImportUsage(bool useThroughImportIfPossible)
        {
            ImporterOptions.UseThroughImportIfPossible = useThroughImportIfPossible;
        }

        /// <summary>
        /// Идентификатор мета-XML провайдера для частичной загрузки документа
        /// </summary>
        protected abstract string ThroughImportMetaInfoTypeHandle { get; }

        /// <summary>
        /// Обработка получаемых данных, осуществляемая преобразователем,
        /// а также загрузка получаемых данных.
        /// </summary>
        protected abstract XmlRepresentation ProcessImport(string templateHandle, TransformationProtocol protocol);
    }
}
