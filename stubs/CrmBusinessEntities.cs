// Stand-in for the host CRM's business entities (RalleTro.WELTERIX.Common.BE / CRM.BE), which
// can't be had: only what 003 NsiAbonent reads. The host hands its own abonents in.
using System;

namespace RalleTro.WELTERIX.Common.BE
{
    /// <summary>
    /// The abonent's identity and names.
    /// </summary>
    public interface ILightAbonent
    {
        Guid Id { get; }

        string Inn { get; }

        string Kpp { get; }

        string Name { get; }
    }

    public enum AbonentLegalFormTypes
    {
        /// <summary>
        /// Юридическое лицо.
        /// </summary>
        ul
    }

    public enum AbonentTaxationTypes
    {
        /// <summary>
        /// Общая система налогообложения.
        /// </summary>
        common
    }
}

namespace RalleTro.WELTERIX.CRM.BE
{
    using RalleTro.WELTERIX.Common.BE;

    /// <summary>
    /// The abonent with its registrations and operators.
    /// </summary>
    public interface IAbonent : ILightAbonent
    {
        AbonentLegalFormTypes? LegalFormType { get; }

        string PfrRegNumber { get; }

        string FssRegNumber { get; }

        Guid OperatorUpfrId { get; }

        Guid OperatorFssId { get; }

        Guid OperatorIfnsId { get; }

        Guid OperatorTogsId { get; }

        bool? IsBalanceSateOk { get; }

        bool? IsReferentOnly { get; }

        AbonentTaxationTypes TaxationType { get; }
    }
}
