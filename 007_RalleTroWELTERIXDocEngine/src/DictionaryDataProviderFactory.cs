/*
 * Lazily creates one shared factory for dictionary data providers and gives the generic base its
 * provider key through the ProviderKey override.
 */
namespace RalleTro.WELTERIX.DocEngine
{
    public class DictionaryDataProviderFactory : DocEngineProviderFactoryBase<IDictionaryDataProvider>
    {
        private static DictionaryDataProviderFactory theInstance = null;
        private static readonly object theLock = new object();

        private DictionaryDataProviderFactory() { }

        public static DictionaryDataProviderFactory GetInstance()
        {
            // The lock makes the null check and the creation one step, so concurrent first callers
            // get the same instance. Every call takes the lock, even after the instance exists.
            lock (theLock)
            {
                if (theInstance == null)
                {
                    theInstance = new DictionaryDataProviderFactory();
                }

                return theInstance;
            }
        }

        private const string DictionaryDataProviderKey = "DictionaryDataProvider";
        protected override string ProviderKey { get { return DictionaryDataProviderKey; } }
    }
}
