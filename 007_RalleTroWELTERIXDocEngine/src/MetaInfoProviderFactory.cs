/*
 * Single shared factory for the metadata provider, chosen through the key returned by ProviderKey.
 */
namespace RalleTro.WELTERIX.DocEngine
{
    public class MetaInfoProviderFactory : DocEngineProviderFactoryBase<IMetaInfoProvider>
    {
        private const string MetaInfoProviderKey = "MetaInfoProvider";
        private static MetaInfoProviderFactory theInstance = null;
        private static readonly object theLock = new object();

        protected override string ProviderKey
        {
            get { return MetaInfoProviderKey; }
        }
        
        protected MetaInfoProviderFactory()
        { }

        /// <summary>
        /// The instance is created lazily on the first call, and the lock makes concurrent first
        /// calls produce one instance. The constructor is protected, so a subclass can still create
        /// further instances.
        /// </summary>
        public static MetaInfoProviderFactory GetInstance()
        {
            lock (theLock)
            {
                if (theInstance == null)
                {
                    theInstance = new MetaInfoProviderFactory();
                } 
            }
            return theInstance;
        }
    }
}
