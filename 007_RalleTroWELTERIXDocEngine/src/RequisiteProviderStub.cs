/*
 * Requisite provider that knows no requisites: every lookup returns an empty string and every path
 * check returns false.
 */
namespace RalleTro.WELTERIX.DocEngine
{
    public class RequisiteProviderStub : IRequisiteProvider
    {
        public string GetRequisite(string requisiteDataRef, XmlRepresentation source)
        {
            return string.Empty;
        }

        public bool HasPath(string requisiteDataRef, XmlRepresentation source)
        {
            return false;
        }
    }
}
