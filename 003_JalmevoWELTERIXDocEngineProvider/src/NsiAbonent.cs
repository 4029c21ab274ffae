namespace Jalmevo.WELTERIX.DocEngineProviders
{
    using System;
    using System.Reflection;
    using RalleTro.WELTERIX.CRM.BE;
    using RalleTro.WELTERIX.Common.BE;

    /// <summary>
    /// Класс, инкапсулирующий абонента
    /// </summary>
   public class NsiAbonent
    {
       /// <summary>
       /// Использовать Юридическую Форму Юридического Лица
       /// </summary>
       public bool UsedULLegalForm
       {
            // Only the legal entity form type gives true; a missing form type gives false.
            get
            {
            var legalFormType = this._abonent.LegalFormType;
            return legalFormType == AbonentLegalFormTypes.ul && legalFormType != null;
            }
       }

       /// <summary>
       /// ИНН абонента
       /// </summary>
       public string INN { get { return this._abonent.Inn; } }

       /// <summary>
       /// КПП абонента
       /// </summary>
       public string KPP { get { return this._abonent.Kpp; } }

       /// <summary>
       /// Наименование абонента
       /// </summary>
       public string Name { get { return this._abonent.Name; } }

       /// <summary>
       /// Идентификатор абонента
       /// </summary>
       public string Identity { get { return this._abonent.Id.ToString(); } }
       
       /// <summary>
       /// Идентификатор НО для ПФР
       /// </summary>
       public Guid PFROperatorId { get { return this._abonent.OperatorUpfrId; } }

       /// <summary>
       /// Идентификатор НО для ФСС
       /// </summary>
       public Guid FSSOperatorId { get { return this._abonent.OperatorFssId; } }

       /// <summary>
       /// Идентификатор НО для ФНС
       /// </summary>
       public Guid FNSOperatorId { get { return this._abonent.OperatorIfnsId; } }

       /// <summary>
       /// Идентификатор НО для ТОГС
       /// </summary>
       public Guid TOGSOperatorId { get { return this._abonent.OperatorTogsId; } }

       /// <summary>
       /// Признак "Состояние расчетов с бюджетом"
       /// </summary>
       public bool? IsBalanceSateOk { get { return this._abonent.IsBalanceSateOk; } }

       /// <summary>
       /// Регистрационный номер в ПФР
       /// </summary>
       public string PFRRegNumber { get { return this._abonent.PfrRegNumber; } }

       /// <summary>
       /// Регистрационный номер в ФСС
       /// </summary>
       public string FSSRegNumber { get { return this._abonent.FssRegNumber; } }

       /// <summary>
       /// Признак "Представлять только бух отчетность"
       /// </summary>
       public bool IsReferentOnly { get
       { 
            // The value is nullable, so an unset flag gives false rather than failing.
            var isReferentOnly = this._abonent.IsReferentOnly;
            return isReferentOnly == true && isReferentOnly != null; 
       } }

        /// <summary>
        /// Использовать ОСНО
        /// </summary>
        public bool UsedCommonTaxation { get { return this._abonent.TaxationType == AbonentTaxationTypes.common; } }

       #region Implement Resolve
       /// <summary>
       /// Type handles are cached once so that each lookup only calls GetProperty by name.
       /// </summary>
       private static readonly Type NsiAbonentType = typeof(NsiAbonent);
       private static readonly Type IabonentType = typeof(IAbonent);
       private static readonly Type IlightAbonentType = typeof(ILightAbonent);

       private readonly IAbonent _abonent;

       private NsiAbonent(IAbonent abonent)
       {
         this._abonent = abonent;
       }
      
       /// <summary>
       /// Резолв
       /// </summary>
       /// <param name="propertyName">Имя резолвируемого свойства объекта</param>
       /// <returns>Значение свойства</returns>
       public string Resolve(string propertyName)
       {
           // Lookup order is this wrapper, then IAbonent, then ILightAbonent, so a wrapper
           // property such as INN shadows an abonent property of the same name. A name found
           // nowhere gives an empty string, never null.
           return Resolve(NsiAbonentType, this, propertyName) ?? Resolve(IabonentType, this._abonent, propertyName) ??
            Resolve(IlightAbonentType, this._abonent, propertyName) ?? string.Empty;
       }

       /// <summary>
       /// Null means the type has no public instance property with that name. A property that
       /// exists but holds null gives an empty string, so the caller's ?? chain stops there.
       /// </summary>
       private static string Resolve(Type type, object obj, string propertyName)
       {
           var propInfo = type.GetProperty(propertyName);
           if (propInfo == null)
           {
               return null;
           }
           // An indexed property would throw here, since no index arguments are passed.
           var val = propInfo.GetValue(obj, null);
           return val != null ? val.ToString() : string.Empty;
       }

       /// <summary>
       /// Резолв
       /// </summary>
       /// <param name="abonent">Обхект типа Абонент</param>
       /// <param name="propertyName">Имя свойства</param>
       /// <returns>Значение свойства</returns>
       public static string Resolve(IAbonent abonent, string propertyName)
       {
            // A new wrapper is built on every call, so nothing is cached between lookups.
            return new NsiAbonent(abonent).Resolve(propertyName);
       }
       
       #endregion
    }
}
