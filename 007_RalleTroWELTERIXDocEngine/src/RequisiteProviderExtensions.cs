/*
 * Lets callers that hold an XmlRepresentation-based requisite provider pass any
 * IRepresentationReadOnly. Each method first tries the Ex interfaces, which take the read-only
 * source directly. Only if those are missing does it fall back to the XmlRepresentation overload,
 * which requires the source to be an XmlRepresentation.
 */
using System;

namespace RalleTro.WELTERIX.DocEngine
{
    public static class RequisiteProviderExtensions
    {
        public static string GetRequisite(this IRequisiteProvider requisiteProvider, string requisiteDataRef, IRepresentationReadOnly source)
        {
            var p = requisiteProvider as IRequisiteProviderEx;

            if (p != null)
                return p.GetRequisite(requisiteDataRef, source);

            var xmlSource = source as XmlRepresentation;

            // This fallback accepts only an XmlRepresentation, so any other representation, or a
            // null source, is rejected with ArgumentException.
            if (xmlSource == null)
                throw new ArgumentException(
                    string.Format("Argument {0} must be of type {1}", "source", typeof(XmlRepresentation).Name),
                    "source");
            
            return requisiteProvider.GetRequisite(requisiteDataRef, xmlSource);

        }

        public static string GetRequisite(this IRepresentativeRequisiteProvider requisiteProvider, string requisiteDataRef, IRepresentationReadOnly source, bool useRepresentedAbonentRequisites)
        {
            var p = requisiteProvider as IRepresentativeRequisiteProviderEx;

            if (p != null)
                return p.GetRequisite(requisiteDataRef, source, useRepresentedAbonentRequisites);

            // A provider that implements only the non-representative Ex interface is called
            // without the flag, so useRepresentedAbonentRequisites has no effect on it.
            var pOld = requisiteProvider as IRequisiteProviderEx;

            if (pOld != null)
                return pOld.GetRequisite(requisiteDataRef, source);

            var xmlSource = source as XmlRepresentation;

            if (xmlSource == null)
                throw new ArgumentException(
                    string.Format("Argument {0} must be of type {1}", "source", typeof(XmlRepresentation).Name),
                    "source");

            return requisiteProvider.GetRequisite(requisiteDataRef, xmlSource, useRepresentedAbonentRequisites);
        }
    }
}
