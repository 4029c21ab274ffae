using System.Collections.Generic;
using System.IO;
using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF
{
    /// <summary>
    /// Базовые параметры для экспорта XmlRepresentation объектов в PDF
    /// </summary>
    public abstract class PdfExportParametersBase
    {
        /// <summary>
        /// Поток для результатов экспорта
        /// </summary>
        public Stream TargetStream
        { get; set; }

        /// <summary>
        /// Лог, в котором будут проходить действия экспорта (не обязателен)
        /// </summary>
        public TransformationProtocol Protocol
        { get; set; }

        /// <summary>
        /// Инструмент для отслеживания прогресса выполнения (не обязателен)
        /// </summary>
        public IProcessProgress ProcessProgress
        {
            // Optional, like Protocol, so it may be null and callers must check. Derived classes
            // supply the actual sources through BuildSourceList.
            get; set;
        }

        /// <summary>
        /// Создает список источников для экспорта с учетом ограничений наследников
        /// </summary>
        public abstract IList<PdfExportSource> BuildSourceList();
    }
}
