/*
 * Holds the error and warning messages of one transformation together with its status.
 * FileImporterBase sets the status to TransformationFail whenever any error was added.
 */
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation
{
    public class TransformationProtocol
    {
        /// <summary>
        /// Both lists are created once and returned by reference, so callers add messages directly
        /// through Errors and Warnings.
        /// </summary>
        private readonly IList<TransformationMessage> _errors =
            new List<TransformationMessage>();
        private readonly IList<TransformationMessage> _warnings =
            new List<TransformationMessage>();

        /// <summary>
        /// Starts as TransformationOK, the first enum member, until it is set.
        /// </summary>
        private TransformationStatus _status;

        public IList<TransformationMessage> Errors
        {
           get
           {
               return _errors;
           }
        }

        public IList<TransformationMessage> Warnings
        {
            get
            {
                return _warnings;
            }
        }

        public TransformationStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }

    /// <summary>
    /// Статус результата трансформации файла документа из XML-представления в формат данных транспортного уровня. 
    /// </summary>
    public enum TransformationStatus
    {
        TransformationOK,
        TransformationFail,
        TransformationWarning
    }

}
