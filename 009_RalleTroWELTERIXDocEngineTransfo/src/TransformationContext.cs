using System.Collections.Generic;
using RalleTro.WELTERIX.DocEngine.ExLang;

namespace RalleTro.WELTERIX.DocEngine.Transformation
{


    /// <summary>
    /// Представляет контекст трансформации шаблончного XML-представления в финальное.
    /// </summary>
    public class TransformationContext
    {
        /// <summary>
        /// Префикс выражения ExLang
        /// </summary>
        public const string ExpressionPrefix = "${{";

        /// <summary>
        /// Суффикс выражения ExLang
        /// </summary>
        const string ExpressionSuffix = "}}";

        /// <summary>
        /// Фабрика формул, для вычисления экспрессий ExLang
        /// </summary>
        private readonly IExpressionFactory _expressionFactory;

        /// <summary>
        /// Происходит вычисление ExLang выражений
        /// </summary>
        private readonly DefaultEvaluatorEnvironment _environment;

        /// <summary>
        /// Происходит вычисление ExLang выражений
        /// </summary>
        private readonly ExpressionEvaluator _evaluator;

        /// <summary>
        /// Protocol the caller passed in. Nothing in this class writes to it.
        /// </summary>
        private readonly TransformationProtocol _transformationProtocol;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        /// <param name="expressionFactory"> Фабрика формул </param>
        public TransformationContext(IExpressionFactory expressionFactory)
            : this(expressionFactory, new TransformationProtocol())
        {

        }

        /// <summary>
        /// Each context gets its own environment and evaluator, so evaluator state is never shared
        /// between contexts.
        /// </summary>
        public TransformationContext(IExpressionFactory expressionFactory, TransformationProtocol protocol)
        {
            _environment = new DefaultEvaluatorEnvironment();
            _evaluator = new ExpressionEvaluator(_environment);
            _transformationProtocol = protocol;

            _expressionFactory = expressionFactory;
        }

        /// <summary>
        /// Происходит вычисление ExLang выражений.
        /// </summary>
        public DefaultEvaluatorEnvironment Environment
        {
            get { return _environment; }
        }

        /// <summary>
        /// Происходит вычисление ExLang выражений.
        /// </summary>
        public ExpressionEvaluator ExpressionEvaluator
        {
            get { return _evaluator; }
        }

        public TransformationProtocol TransformationProtocol
        {
            get { return _transformationProtocol; }
        }

        /// <summary>
        /// Признак использования значения "0" вместо пустых значений при вычислении ExLang-выражений.
        /// </summary>
        public bool ExLangEmptyValuesAsZeros{ get; set; }

        /// <summary>
        /// Проверяет, содержит ли строка ExLang-выражения, требующие вычисления
        /// </summary>
        /// <param name="value">Проверяемая строка</param>
        /// <returns>true, если строка содержит префикс выражения</returns>
        public bool ExpressionEvaluationNeeded(string value)
        {
            // Throws NullReferenceException on null. Only the prefix is checked, so a true result
            // does not guarantee a well-formed expression.
            return value.Contains(ExpressionPrefix);
        }

        /// <summary>
        /// Выполняет разрешение выражений (ExLang-выражений) в заданной строке до конечного целевого вида
        /// </summary>
        /// <param name="xmlRepresentation">Источник данных XML-представления</param>
        /// <param name="value">Содержимое строки, подлежащее преобразованию</param>
        /// <returns>Строка, в которой все выражения заменены на результаты своих вычислений</returns>
        public string EvaluateExpressions(XmlRepresentation xmlRepresentation, string value)
        {
            // Resolves paths relative to the root path.
            return EvaluateExpressions(xmlRepresentation, value, BaseDataRef);
        }

        /// <summary>
        /// Выполняет разрешение выражений (ExLang-выражений) в заданной строке до конечного целевого вида,
        /// относительно заданного пути (BaseDataPath)
        /// </summary>
        /// <param name="xmlRepresentation">Источник данных XML-представления</param>
        /// <param name="value">Содержимое строки, подлежащее преобразованию</param>
        /// <param name="baseDataPath">Путь, относительно которого производится разрешение DataPath внутри выражений</param>
        /// <returns>Строка, в которой все выражения заменены на результаты своих вычислений</returns>
        public string EvaluateExpressions(XmlRepresentation xmlRepresentation, string value, DataPath baseDataPath)
        {            
            // Applies this context's evaluator, factory and ExLangEmptyValuesAsZeros setting.
            return EvaluateExpressions(xmlRepresentation, ExpressionEvaluator, _expressionFactory, value, baseDataPath,
                ExLangEmptyValuesAsZeros);
        }

        /// <summary>
        /// Replaces each ${{expr}} with its evaluated text, left to right. For example, "a${{x}}b"
        /// where x evaluates to 5 becomes "a5b". A null result is inserted as an empty string. A
        /// prefix with no closing suffix gives endIndex -1 and makes Substring throw.
        /// </summary>
        public static string EvaluateExpressions(
            XmlRepresentation source, 
            ExpressionEvaluator evaluator, 
            IExpressionFactory expressionFactory, 
            string value, 
            DataPath baseDataPath,
            bool emptyValuesAsZeros)
        {
            // CR, LF and tab are removed before scanning, so an expression split across lines is
            // still found. They are removed from the literal text too.
            value = StripEscape(value);

            // The search restarts at startIndex, the position where the result was inserted. A
            // result that itself contains "${{" is therefore evaluated again.
            for (var startIndex = 0; (startIndex = value.IndexOf(ExpressionPrefix, startIndex)) >= 0;)
            {
                // Находим соответствующий конец формулы
                var endIndex = value.IndexOf(ExpressionSuffix, startIndex);

                // Takes the text between the prefix and the first suffix after it. Nested
                // expressions are not supported: the inner "}}" ends the outer expression.
                var expressionString = value.Substring(startIndex + ExpressionPrefix.Length, endIndex - startIndex - ExpressionPrefix.Length);

                // Each expression gets its own parameters built from baseDataPath, but all share
                // one evaluator.
                var evaluationResult = evaluator.Evaluate(new EvaluatorParams(expressionFactory, source, baseDataPath.ToString()) {EmptyValuesAsZeros = emptyValuesAsZeros}, expressionString);
                
                var evaluationResultString = (evaluationResult == null) ? "" : evaluationResult.ToString();

                // Заменить выражение на сгенерированную строку
                value = value.Remove(startIndex, endIndex - startIndex + ExpressionSuffix.Length);

                value = value.Insert(startIndex, evaluationResultString);
            }

            return value;
        }

        /// <summary>
        /// Удаляет из строки символы возврата каретки ('\r'), разделения строк ('\n') и разделения столбцов ('\t')
        /// </summary>
        /// <param name="text">строка, предназначенная для обработки</param>
        /// <returns>строка, предназначенная для обработки без символов разделения строк и столбцов</returns>
        static string StripEscape(string text)
        {
            // Null and empty input are returned unchanged. A null would still fail at IndexOf in
            // the caller.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            text = text.Replace("\r", string.Empty);
            text = text.Replace("\t", string.Empty);
            text = text.Replace("\n", string.Empty);

            return text;
        }

        /// <summary>
        /// Путь по умолчанию относительно которого идёт вычисление
        /// </summary>
        private static readonly DataPath BaseDataRef = DataPath.RootPath;
    }

    /// <summary>
    /// Carries the protocol with the exception so a handler can read the recorded errors. No
    /// message text is set.
    /// </summary>
    public class TransformationException : System.Exception
    {
        private TransformationProtocol _protocol;
        public TransformationProtocol Protocol
        {
            get { return _protocol; }
        }
        public TransformationException(TransformationProtocol protocol)
        {
            _protocol = protocol;
        }
    }

    /// <summary>
    /// Сообщение об ошибке, которое может генерироваться в ходе импорта файла
    /// </summary>
    public class TransformationImportError : TransformationMessage
    {
        /// <summary>
        /// Import-side error. Only MessageText is stored.
        /// </summary>
        public TransformationImportError(string errorText)
        {
            MessageText = errorText;
        }
        
        /// <summary>
        /// Текст сообщения об ошибке. Текст не должен содержать знаков пунктуации в конце.
        /// </summary>
        public string ErrorText
        {
            // Alias of MessageText.
            get { return MessageText; }
        }
    }
}
