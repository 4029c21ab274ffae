/*
 * Adapts an IRequisiteProviderEx to the representative and XmlRepresentation-based requisite
 * provider interfaces, so one object can be passed wherever any of the four is expected. Every
 * member ends in the wrapped provider's two-argument GetRequisite or HasPath.
 */
namespace RalleTro.WELTERIX.DocEngine
{
    public class RepresentativeRequisiteProviderExWrapper : IRepresentativeRequisiteProviderEx, IRequisiteProviderEx,
        IRepresentativeRequisiteProvider, IRequisiteProvider
    {
        private readonly IRequisiteProviderEx _provider;

        public RepresentativeRequisiteProviderExWrapper(IRequisiteProviderEx provider)
        {
            _provider = provider;
        }

        public string GetRequisite(string requisiteDataRef, IRepresentationReadOnly source)
        {
            return _provider.GetRequisite(requisiteDataRef, source);
        }

        public bool HasPath(string requisiteDataRef, IRepresentationReadOnly source)
        {
            return _provider.HasPath(requisiteDataRef, source);
        }

        /// <summary>
        /// The wrapped provider has no overload that takes useRepresentedAbonentRequisites, so the
        /// flag is ignored and the plain lookup is used.
        /// </summary>
        public string GetRequisite(string requisiteDataRef, IRepresentationReadOnly source,
            bool useRepresentedAbonentRequisites)
        {
            return GetRequisite(requisiteDataRef, source);
        }

        public bool HasPath(string requisiteDataRef, IRepresentationReadOnly source, bool useRepresentedAbonentRequisites)
        {
            return HasPath(requisiteDataRef, source);
        }

        /// <summary>
        /// The XmlRepresentation is passed on as an IRepresentationReadOnly, because the call
        /// resolves to the public overload above.
        /// </summary>
        string IRequisiteProvider.GetRequisite(string requisiteDataRef, XmlRepresentation source)
        {
            return GetRequisite(requisiteDataRef, source);
        }

        bool IRequisiteProvider.HasPath(string requisiteDataRef, XmlRepresentation source)
        {
            return HasPath(requisiteDataRef, source);
        }

        /// <summary>
        /// The flag is dropped here as well.
        /// </summary>
        string IRepresentativeRequisiteProvider.GetRequisite(string requisiteDataRef, XmlRepresentation source,
            bool useRepresentedAbonentRequisites)
        {
            return GetRequisite(requisiteDataRef, source);
        }

        bool IRepresentativeRequisiteProvider.HasPath(string requisiteDataRef, XmlRepresentation source,
            bool useRepresentedAbonentRequisites)
        {
            return HasPath(requisiteDataRef, source);
        }
    }
}
