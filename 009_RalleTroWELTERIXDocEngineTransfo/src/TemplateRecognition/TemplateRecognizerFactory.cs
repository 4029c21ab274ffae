/*
 * A singleton subclass of DocEngineProviderFactoryBase for ITemplateRecognizer. It contributes
 * only the provider key and the lazily created shared instance.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.TemplateRecognition
{
    /// <summary>
    /// Инициализация провайдера распознавания документа.
    /// </summary>
    public sealed class TemplateRecognizerFactory : DocEngineProviderFactoryBase<ITemplateRecognizer>
    {
        /// <summary>
        /// Поставщик распознавания документа.
        /// </summary>
        public const string TemplateRecognizerKey = "templateRecognizer";

        /// <summary>
        /// Stays null until Instance is first read.
        /// </summary>
        private static TemplateRecognizerFactory instance;

        private static readonly object LockIt = new object();

        /// <summary>
        /// The constructor is private, so Instance is the only way to get the factory.
        /// </summary>
        private TemplateRecognizerFactory()
        {
        }

        /// <summary>
        /// Идентификация (ключ) поставщика распознавания документа.
        /// </summary>
        protected override string ProviderKey
        {
            get
            {
                return TemplateRecognizerKey;
            }
        }

        /// <summary>
        /// Иницилизация провайдера распознавания документа.
        /// </summary>
        public static TemplateRecognizerFactory Instance
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the instance exists,
                // and the inner test stops a thread that waited on the lock from creating a second
                // instance.
                if (instance == null)
                {
                    lock (LockIt)
                    {
                        if (instance == null)
                        {
                            instance = new TemplateRecognizerFactory();
                        }
                    }
                }

                return instance;
            }
        }
    }
}
