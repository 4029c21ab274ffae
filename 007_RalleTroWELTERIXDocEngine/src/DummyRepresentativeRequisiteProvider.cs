/*
 * Adapts a plain IRequisiteProvider to the IRepresentativeRequisiteProvider contract by forwarding
 * every call to the wrapped provider, so the represented-abonent flag never changes a result.
 */
namespace RalleTro.WELTERIX.DocEngine
{
    public class DummyRepresentativeRequisiteProvider : IRepresentativeRequisiteProvider
    {
        private readonly IRequisiteProvider _baseProvider;

        public DummyRepresentativeRequisiteProvider(IRequisiteProvider baseProvider)
        {
            // A null base provider is rejected here, so the forwarding methods can call
            // _baseProvider without their own null checks.
            if (baseProvider == null)
            {
                throw new DocEngineException("Не сконфигурирован RequisiteProvider");
            }
            
            _baseProvider = baseProvider;
        }

        #region Члены IRequisiteProvider

        public string GetRequisite(string requisiteDataRef, XmlRepresentation source)
        {
            return _baseProvider.GetRequisite(requisiteDataRef, source);
        }

        public bool HasPath(string requisiteDataRef, XmlRepresentation source)
        {
            return _baseProvider.HasPath(requisiteDataRef, source);
        }

        #endregion

        #region IRepresentativeRequisiteProvider Members

        public string GetRequisite(string requisiteDataRef, XmlRepresentation source, bool useRepresentedAbonentRequisites)
        {
            // useRepresentedAbonentRequisites is ignored: true and false both return what the
            // two-argument overload returns.
            return _baseProvider.GetRequisite(requisiteDataRef, source);
        }

        public bool HasPath(string requisiteDataRef, XmlRepresentation source, bool useRepresentedAbonentRequisites)
        {
            return _baseProvider.HasPath(requisiteDataRef, source);
        }
        #endregion
    }
}
