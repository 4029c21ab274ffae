namespace Jalmevo.WELTERIX.DocEngine.Interaction.Helpers
{
    /// <summary> Имена свойств, используемых для хранения вычисляемой информации о документе </summary>
    public class AdditionalValueNames
    {
        /// <summary> Идентификатор пакета </summary>
        /// <remarks> Заполняется при конвертации файла криптоинструментом </remarks>
        public const string PackageId = "СлужебныйРаздел/ИдентификаторПакета";

        /// <summary> Идентификатор документооборота </summary>
        /// <remarks> Заполняется при конвертации файла криптоинструментом </remarks>
        public const string DocflowId = "СлужебныйРаздел/ИдентификаторДокументооборота";

        /// <summary> Имя отправленного файла </summary>
        /// <remarks> Заполняется при конвертации файла криптоинструментом</remarks>
        public const string SentFileName = "СлужебныйРаздел/ИмяОтправленногоФайла";


        /// <summary> Наименование организации, открепившей подпись от файла </summary>
        /// <remarks> Заполняется при считывании информации о подписи из файла</remarks>
        public const string SignatureOrganization = "СлужебныйРаздел/ДанныеПодписи/НаимНО";

        /// <summary> ФИО владельца сертификата, открепившей подпись от файла </summary>
        /// <remarks> Заполняется при считывании информации о подписи из файла</remarks>
        public const string SignatureOwnerName = "СлужебныйРаздел/ДанныеПодписи/Подписант/ФИО";

        /// <summary> Должность владельца сертификата, открепившей подпись от файла </summary>
        /// <remarks> Заполняется при считывании информации о подписи из файла</remarks>
        public const string SignatureOwnerPosition = "СлужебныйРаздел/ДанныеПодписи/Подписант/Должность";

        /// <summary> Серийный номер сертификата, открепившей подпись от файла </summary>
        /// <remarks> Заполняется при считывании информации о подписи из файла</remarks>
        public const string SignatureCertificateSerial = "СлужебныйРаздел/ДанныеПодписи/СерийныйНомер";

        /// <summary> Отпечаток сертификата, открепившей подпись от файла </summary>
        /// <remarks> Заполняется при считывании информации о подписи из файла</remarks>
        public const string SignatureCertificateThumbprint = "СлужебныйРаздел/ДанныеПодписи/Отпечаток";

        /// <summary> Срок действия сертификата, открепившей подпись от файла </summary>
        /// <remarks> Заполняется при считывании информации о подписи из файла</remarks>
        public const string SignatureCertificateExpireDate = "СлужебныйРаздел/ДанныеПодписи/СрокДействия";

        /// <summary> Дата, время отправление документа</summary>
        /// <remarks> Заполняется при конвертации файла криптоинструментом </remarks>
        public const string SendDateTime = "СлужебныйРаздел/ДатаВремяОтправки";
    }
}
