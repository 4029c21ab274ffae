using System.Collections.Generic;
using System.Linq;
using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;
using RalleTro.WELTERIX.DocEngine.Transformation.TemplateRecognition;

namespace RalleTro.WELTERIX.DocEngine.Transformation
{
    /// <summary>
    /// Базовый класс для загрузки XML-представления данных из файла.
    /// Преобразователь при загрузке уже знает, с каким файлом будет работать.
    /// </summary>
    public abstract class FileImporterBase: ImporterBase
    {
        /// <summary>
        /// Share of the ten progress steps given to each stage; the three shares add up to 1.0.
        /// Only the editable stage is added here, as 10 * 0.1 = 1 step. ImportInternal must advance
        /// the other nine.
        /// </summary>
        protected const double GetTemplateStagePart = 0.2;
        protected const double ImportStagePart = 0.7;
        private const double CreateEditableStagePart = 0.1;

        /// <summary>
        /// Path/value pairs written into the result after import. Null means none; the list is kept
        /// by reference, not copied.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalValues;
        
        /// <summary>
        /// Optional hook that runs on the editable copy after the additional values have been
        /// written.
        /// </summary>
        public ICustomCalculation CustomCalculation { get; set; }

         /// <summary>
        /// Инициализация .
        /// </summary>
        /// <param name="tempalteHandle"></param>
        protected FileImporterBase(string tempalteHandle)
        {            
            // The handle may be null. Import checks for that and throws
            // TemplateNotRecognizedException, so a recognizer can still create an importer for an
            // unknown template.
            TemplateHandle = tempalteHandle;                 
        }

        /// <summary>
        /// Возвращает XML, определяющий шаблон разбора данных файла. 
        /// По умолчанию - информация берется из файлового мета-инфо-провайдера, при необходимости - может быть переопределен.
        /// </summary>
        protected virtual string GetMetaInfoXml(string templateHandle)
        {
            // Looks up the template under the importer's own meta-info type. TextImporterBase
            // replaces this with a choice of the through-import template.
            return MetaInfoProvider.GetDocumentMetaInfo(templateHandle, ImportMetaInfoTypeHandle);
        }

        /// <summary>
        /// Обработчик выполнения трансформации в формат данных транспортного уровня.
        /// </summary>
        /// <param name="templateHandle">Идентификатор шаблона документа</param>
        /// <param name="protocol">Протокол трансформации</param>
        /// <param name="processProgress">Служба прогресса процесса (поступательного направления выполнения операции)</param>
        /// <returns>XML-представление данных документа</returns>
        protected abstract XmlRepresentation ImportInternal(string templateHandle, TransformationProtocol protocol, IProcessProgress processProgress);

        /// <summary>
        /// Идентификатор файлового мета-инфо-провайдера, к которому идет обращение за данными шаблона (XML-описанием).
        /// </summary>
        protected abstract string ImportMetaInfoTypeHandle { get; }

        /// <summary>
        /// Overload used by Import when no progress sink is given. Subclasses implement both
        /// overloads.
        /// </summary>
        protected abstract XmlRepresentation ImportInternal(string templateHandle, TransformationProtocol protocol);

        /// <summary>
        /// Идентификатор шаблона документа
        /// </summary>
        public string TemplateHandle { get; private set; }

        /// <summary>
        /// Загрузка данных файла в XML-представление
        /// </summary>               
        public XmlRepresentation Import(out TransformationProtocol protocol, IProcessProgress processProgress)
        {
            // A null handle means recognition failed, so nothing is imported and the protocol
            // stays unassigned.
            if (TemplateHandle == null)
            {
                throw new TemplateNotRecognizedException("Шаблон документа не распознан");                            
            }

            // A missing sink becomes a no-op one, so the steps below are always safe to set.
            if (processProgress == null)
            {
                processProgress = new NullProcessProgress();
            }

            // The progress scale is fixed at ten steps. Stage shares are worked out from it; for
            // example, 0.2 of 10 gives 2 steps for the template stage.
            processProgress.StepCount = 10;
            processProgress.CompletedSteps = 0;
                                    
            protocol = new TransformationProtocol();
            // The protocol has to exist before ImportInternal runs, because errors are recorded
            // into it during the import.
            var result = TryToCreateEditableRepresentationResult(ImportInternal(TemplateHandle, protocol, processProgress));
                        
            // Инкримент счетчика (- пропорционально объекту работ)...
            processProgress.CompletedSteps += (int) (processProgress.StepCount * CreateEditableStagePart);

            // A fail status is set only when errors are present. Otherwise the status keeps
            // whatever ImportInternal set, or TransformationOK by default, and warnings alone
            // never change it here.
            if (protocol.Errors.Any())
            {
                protocol.Status = TransformationStatus.TransformationFail;
            }
           
            return result;
        }
        
        /// <summary>
        /// Same flow without progress tracking. The editable copy is built after the status is set,
        /// whereas the other overload builds it first. In neither overload are errors from
        /// CustomCalculation reflected in the status.
        /// </summary>
        public XmlRepresentation Import(out TransformationProtocol protocol)
        {
            if (TemplateHandle == null)
            {
                throw new TemplateNotRecognizedException("Шаблон документа не распознан");
            }

            protocol = new TransformationProtocol();

            var result = ImportInternal(TemplateHandle, protocol);

            if (protocol.Errors.Any())
            {
                protocol.Status = TransformationStatus.TransformationFail;
            }

            return TryToCreateEditableRepresentationResult(result);
        }
        
        /// <summary>
        /// Returns the result untouched when it is null or when there is nothing to apply.
        /// Otherwise it makes an editable copy, writes each additional value at its parsed path in
        /// list order, so a later duplicate key overwrites an earlier one, and then runs
        /// CustomCalculation.
        /// </summary>
        private XmlRepresentation TryToCreateEditableRepresentationResult(XmlRepresentation result)
        {
            if (result == null || _additionalValues == null && CustomCalculation == null)
            {
                return result;
            }

            var editableRepresentation = XmlRepresentation.CreateEditable(result);
            
            if (_additionalValues != null)
            {
                foreach (var additionalValue in _additionalValues)
                {
                    editableRepresentation.SetDataValue(DataPath.Parse(additionalValue.Key), additionalValue.Value);
                }
            }
            
            if (CustomCalculation != null)
            {
                CustomCalculation.Calculate(editableRepresentation);
            }

            return editableRepresentation;
        }

        /// <summary>
        /// Does nothing by default. TextImporterBase overrides it to switch to the through-import
        /// template.
        /// </summary>
        public virtual void SetThroughImportUsage(bool useThroughImportIfPossible)
        {
        }

        /// <summary>
        /// Passing null turns the additional values off. The list is read at import time, so
        /// changes made to it before then take effect.
        /// </summary>
        public void SetAdditionalImportValues(List<KeyValuePair<string, string>> additionalValues)
        {
            _additionalValues = additionalValues;
        }
    }
}
