using System.Transactions;
using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;
using RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL;
using RalleTro.WELTERIX.DocEngine.Transformation.Excel.ExcelImporterBL.ExcelDataManager;
using System.Xml;

/// <summary>
/// Сервис по работе с шаблонами импорта из Excel
/// </summary>
namespace RalleTro.WELTERIX.DocEngine.Transformation.Excel
{
    /// <summary>
    /// Сервис по работе с шаблонами импорта из Excel
    /// </summary>
    public class ExcelImporter : FileImporterBase
    {
        /// <summary>
        /// Считыватель данных из Excel.
        /// </summary>
        public IExcelReader ExcelReader { get; set; }

        /// <summary>
        /// XML-документ с описанием метаданных для импорта из Excel
        /// </summary>
        public string MetaInfoXml { get; set; }

        /// <summary>
        /// Позволяет указать, сколько максимально может прочитать строк за один раз.
        /// Параметр необходим для предотвращения Out Of Memory.
        /// </summary>
        public int? MaxRowCount { get; set; }

        /// <summary>
        /// Возвращает тип шаблона импорта
        /// </summary>
        protected override string ImportMetaInfoTypeHandle
        {
            get { return "excel-import"; }
        }

        /// <summary>
        /// Инициализирует экземпляр класса с идентификатором шаблона импорта.
        /// </summary>
        /// <param name="templateHandle">Идентификатор шаблона импорта</param>
        public ExcelImporter(string templateHandle) : base(templateHandle) { }

        /// <summary>
        /// Загружает метаинфу для импорта.
        /// </summary>
        /// <param name="templateHandle">Идентификатор шаблона.</param>
        protected override void LoadMetaInfo(string templateHandle)
        {
            // A MetaInfoXml value that was already set is kept; the template lookup runs only when
            // none was supplied.
            base.LoadMetaInfo(templateHandle);
            if (MetaInfoXml == null)
            {
                MetaInfoXml = GetMetaInfoXml(templateHandle);
            }
        }

        /// <summary>
        /// Progress is set to 20% of StepCount once the metadata is parsed, then 70% more after the
        /// import, leaving 10% to the caller; with StepCount 10 that is 2, then 9.
        /// </summary>
        protected override XmlRepresentation ImportInternal(string templateHandle, TransformationProtocol protocol, IProcessProgress processProgress)
        {
            Prepare(templateHandle);
            // создаем документ с описанием метаданных
            var metaInfoXmlDoc = new XmlDocument();
            // MetaInfoXml must hold well-formed XML by now, because LoadXml throws on null or
            // malformed text before any reading starts.
            metaInfoXmlDoc.LoadXml(MetaInfoXml);

            if (processProgress != null)
            {
                // The cast truncates, so a StepCount of 7 gives 1 step here, not 1.4.
                processProgress.CompletedSteps = (int)(processProgress.StepCount*GetTemplateStagePart);
            }

            // создаем объект, выполняющий импорт, и проводим его
            var documentImport = new ImportDocument(ExcelReader, metaInfoXmlDoc, templateHandle, MaxRowCount) { ExLangEmptyValuesAsZeros = ExLangEmptyValuesAsZeros };
            // The importer is handed MaxRowCount so that large sheets can be read in bounded
            // chunks rather than all at once.
            documentImport.Import();

            if (processProgress != null)
            {
                processProgress.CompletedSteps += (int)(processProgress.StepCount*ImportStagePart);
            }

            // The reader is closed before DeleteFile so the workbook no longer holds the file;
            // whether anything is deleted is up to the reader implementation.
            ExcelReader.Close();
            ExcelReader.DeleteFile();
            // возвращаем документ, созданный в процессе предыдущей операции
            return documentImport.GetRepresentation();
        }

        protected override XmlRepresentation ImportInternal(string templateHandle, TransformationProtocol protocol)
        {
            // This overload reports no progress; it passes null, which the main overload treats as
            // having no progress to report.
            return ImportInternal(templateHandle, protocol, null);
        }

    }
}
