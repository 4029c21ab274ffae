using System.IO;
using System.Text;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.ExLang;
using RalleTro.WELTERIX.DocEngine.ExLang.Providers;

namespace RalleTro.WELTERIX.DocEngine.Transformation
{
    /// <summary>
    /// Класс преобразует XML-представление в формат данных транспортного уровня и сериализирует в поток. 
    /// При наследовании следует переопределить метод вычисления выражения методом, 
    /// вычисляющим ExLang-формулы (ExLang-формулы предусматривают вычисление 
    /// XPath- и XQuery-выражений стандартными средствами XML-библиотек .Net). 
    /// </summary>
    public abstract class TextExporterBase : ExporterBase
    {
        /// <summary>
        /// Обработчик выполнения трансформации XML-представления в формат данных транспортного уровня
        /// из файла на диске, в котором сериализован XML-представления
        /// </summary>
        /// <param name="source">XML-представление данных документа</param>
        /// <param name="targetStream">Поток для сериализации</param>
        /// <param name="filename">Получаемое значение для передачи имени файла в сценарий по-умолчанию</param>
        /// <param name="targetEncoding">Кодировка сериализованного документа</param>
        public abstract void Export(XmlRepresentation source, Stream targetStream, out string filename, out Encoding targetEncoding);

        /// <summary>
        /// Fills target with status tips worked out from source.
        /// </summary>
        public abstract void ExportStatusTips(XmlRepresentation source, EditableXmlRepresentation target);

        /// <summary>
		/// Создаёт фабрику провайдера выражений.
        /// Сюда включаем решения, определяющие локализацию ExLang-контекста (библиотеку функций, доступных в формулах).
		/// Может быть переопределен производными классами.
		/// </summary>
		/// <returns>Фабрики провайдера выражений по умолчанию </returns>
		protected virtual IExpressionFactoryProvider CreateDefaultExpressionFactoryProvider()
		{
			// Fallback provider, used only when the shared factory has none registered. Override
			// to change the ExLang function library.
			return new SingleThreadExpressionFactoryPerResolveProvider();
		}

        /// <summary>
        /// Получает фабрику выражений, используемую для разрешения выражений ExLang.
        /// </summary>		
		/// <returns>Фабрика выражений.</returns>
        protected IExpressionFactory GetExpressionFactory()
        {
            // The provider is looked up again on every call, so each call can return a new
            // factory.
            return GetExpressionFactoryProvider().GetExpressionFactory();
        }

		private IExpressionFactoryProvider GetExpressionFactoryProvider()
		{
		    // The shared factory decides which provider is used.
		    // CreateDefaultExpressionFactoryProvider is passed as the fallback.
		    var providerFactory = ExpressionFactoryProviderFactory.GetInstance();

            return providerFactory.GetProvider(CreateDefaultExpressionFactoryProvider);
		}
    }
}
