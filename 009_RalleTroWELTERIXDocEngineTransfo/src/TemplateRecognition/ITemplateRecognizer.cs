using System.Collections.Generic;
using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;

namespace RalleTro.WELTERIX.DocEngine.Transformation.TemplateRecognition
{
    /// <summary>
    /// Finds the template a file belongs to and returns importers for it. Implementations in
    /// TemplateRecognizerBaseMulti return null from Recognize, and the base classes may return null
    /// from RecognizeMulti.
    /// </summary>
    public interface ITemplateRecognizer
    {                
        /// <summary>
        /// Старый метод.
        /// Определяем, к какому шаблону МНС относится файл.
        /// 
        /// Возвращаем интерфейс преобразователя, с которым будет дальше работать приложение.
        /// 
        /// В случае ошибки (например, если не удается распознать документ)
        /// должна возбуждаться исключительная ситуация 
        /// класса <see cref="TemplateNotRecognizedException"/>.
        /// </summary>        
        /// <param name="fileName">Имя файла, содержащего документ</param>
        /// <param name="documentImage">Буфер памяти, содержащий документ</param>        
        FileImporterBase Recognize(string fileName, byte[] documentImage);

        /// <summary>
        /// Новый метод!
        /// Определяем, к какому шаблону МНС относится файл.
        /// </summary>
        /// <param name="processProgress">Приёмник/индикатор - отчет о по ходу выполнения длительных процессов</param>
        /// <param name="fileName">Имя файла, содержащего документ</param>
        /// <param name="documentImage">Буфер памяти, содержащий документ</param>        
        /// <returns>Возвращаем интерфейс преобразователя, с которым будет дальше работать приложение</returns>
        /// <remarks>В случае ошибки (например, если не удается распознать документ) должна возбуждаться исключительная ситуация класса <see cref="TemplateNotRecognizedException"/>.</remarks>
        IEnumerable<FileImporterBase> RecognizeMulti(string fileName, byte[] documentImage, IProcessProgress processProgress);


        /// <summary>
        /// Новый метод!
        /// Определяем, к какому шаблону МНС относится файл.
        /// </summary>        
        /// <param name="fileName">Имя файла, содержащего документ</param>
        /// <param name="documentImage">Буфер памяти, содержащий документ</param>        
        /// <returns>Возвращаем интерфейс преобразователя, с которым будет дальше работать приложение</returns>
        /// <remarks>В случае ошибки (например, если не удается распознать документ) должна возбуждаться исключительная ситуация класса <see cref="TemplateNotRecognizedException"/>.</remarks>
        IEnumerable<FileImporterBase> RecognizeMulti(string fileName, byte[] documentImage);        
    }
}
