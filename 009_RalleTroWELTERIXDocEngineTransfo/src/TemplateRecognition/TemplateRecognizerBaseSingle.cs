using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.TemplateRecognition
{
    /// <summary>
    /// Особенность, которую преследую при определении этого класса: 
    /// Должны наследоваться только те TemplateRecognizer (службы процесса идентификации документа), у которых метод Recognize возвращает только один
    /// распознанный документ.
    ///
    /// Во всех прочих случаях, должны наследоваться от класса TemplateRecognizerBaseMulti
    /// </summary>
    public abstract class TemplateRecognizerBaseSingle: TemplateRecognizerBase
    {
        /// <summary>
        /// Wraps a single Recognize result in a one-item list. A null result stays null rather than
        /// becoming an empty list, so callers must check for null.
        /// </summary>
        public override IEnumerable<FileImporterBase> RecognizeMulti(string fileName, byte[] documentImage)
        {
            var doc = Recognize(fileName, documentImage);
            return doc == null ? null : new List<FileImporterBase>(){doc};
        }
    }
}
