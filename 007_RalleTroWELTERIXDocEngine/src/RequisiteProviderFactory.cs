/*
 * Single shared factory for the requisite provider, chosen through the key RequisiteProvider.
 */
namespace RalleTro.WELTERIX.DocEngine
{
    public class RequisiteProviderFactory : DocEngineProviderFactoryBase<IRequisiteProvider>
    {
        private const string RequisiteProviderKey = "RequisiteProvider";
        private static RequisiteProviderFactory theInstance = null;
        private static readonly object theLock = new object();

        protected override string ProviderKey
        {
            get { return RequisiteProviderKey; }
        }
        
        private RequisiteProviderFactory()
        { }

        /// <summary>
        /// Lazily creates the one instance under a lock on first use; with a private constructor
        /// there is no other way to get an instance.
        /// </summary>
        public static RequisiteProviderFactory GetInstance()
        {
            lock (theLock)
            {
                if (theInstance == null)
                {
                    theInstance = new RequisiteProviderFactory();
                }
            }
            return theInstance;
        }
    }
}
