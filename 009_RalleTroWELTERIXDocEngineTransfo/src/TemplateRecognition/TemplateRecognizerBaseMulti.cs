namespace RalleTro.WELTERIX.DocEngine.Transformation.TemplateRecognition
{
    /// <summary>
    /// Базовый класс для тех TemplateRecognizer (служб процесса идентификации документа), у которых метод RecognizeMulti
    /// может возвращать несколько распознанных документов.
    ///
    /// Метод Recognize в этом случае не используется и возвращает null.
    /// </summary>
    public abstract class TemplateRecognizerBaseMulti : TemplateRecognizerBase
    {
        /// <summary>
        /// Multi recognizers return null here, so callers must use RecognizeMulti.
        /// </summary>
        public override FileImporterBase Recognize(string fileName, byte[] documentImage)
        {
            return null;
        }
    }
}
