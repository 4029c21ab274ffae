/*
 * Shared factory for the provider keyed NsiProvider. Its single instance is built when the type is
 * initialized, so GetInstance needs no lock, and the private constructor blocks any other
 * instances.
 */
namespace RalleTro.WELTERIX.DocEngine
{
    public class NsiProviderFactory : DocEngineProviderFactoryBase<INsiProvider>
    {
        private const string NsiProviderKey = "NsiProvider";
        private static readonly NsiProviderFactory TheInstance = new NsiProviderFactory();

        protected override string ProviderKey
        {
            get { return NsiProviderKey; }
        }

        private NsiProviderFactory()
        { }

        public static NsiProviderFactory GetInstance()
        {
            return TheInstance;
        }
    }
}
