/*
 * Extends IRequisiteProvider with GetRequisite and HasPath overloads taking an extra
 * useRepresentedAbonentRequisites flag, so implementers must supply both overload sets.
 */
using System;

namespace RalleTro.WELTERIX.DocEngine
{
    public interface IRepresentativeRequisiteProvider : IRequisiteProvider
    {
        string GetRequisite(String requisiteDataRef, XmlRepresentation source, bool useRepresentedAbonentRequisites);

        bool HasPath(String requisiteDataRef, XmlRepresentation source, bool useRepresentedAbonentRequisites);
    }
}
