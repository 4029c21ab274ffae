using System.IO;
using System.Xml;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml {
	/// <summary>
	/// Служебная трансформация. Используется для импорта пустого документа - т.е. <document></document> вместо входного файла.
	/// Трансформация приводит к созданию новой карточки, не распознавая входной файл.
	/// 
	/// Для запуска трансформации используется метатаблица сопровождения другой метатаблицы, например,
	/// /META-INF/Реестр_доверенностей/2015/Доверенность/Реестр_доверенностей.0004.СООБЩ_УФНС/Реестр_доверенностей.0004.СООБЩ_УФНС.Служебный_Нулевой_импорт/manifest.xml
	/// </summary>
	public class ZeroImporter : FnsXmlImporter
	{
		/// <summary>
		/// Ссылка на метатаблицу сопровождения, идентифицирующую данную трансформацию
		/// </summary>
		public const string ZeroImportMetaInfoTypeHandle = "zero-import";

		/// <summary>
		/// Путь служебного элемента, которым заменяется начальное распознавание
		/// </summary>
		public const string ZeroImportIndication = "СлужебныйРаздел/НулевойИмпорт";

		/// <summary>
		/// Входной файл для данной трансформации - пустой документ, используется для создания пустой карточки документа
		/// </summary>
		private const string ZeroDocumentTemplate = @"<?xml version=""1.0"" encoding=""utf-8""?> <document></document>";

		/// <summary>
		/// Ссылка на метатаблицу, обслуживающую данную трансформацию
		/// </summary>
		protected override string ImportMetaInfoTypeHandle
		{
			get { return ZeroImportMetaInfoTypeHandle; }
		}

    /// <summary>
    /// Конструктор трансформации
    /// </summary>
    /// <param name="templateHandle">Адрес шаблона карточки, по которой будет создана карточка документа</param>
    public ZeroImporter(string templateHandle) : base(templateHandle, GetSourceDocumentStream(), "") {
    }

		protected override EditableXmlRepresentation InitializeXmlRepresentation(string templateHandle) {
			//Инициализация карточки документа
			var card = base.InitializeXmlRepresentation(templateHandle);
			//Отключение всех автоматических вычислений
			card.SetDataValue(DataPath.Parse(@"/Автовычисление/DefaultDocumentAutoCalculation"), @"0");
			//Заместо начального распознавания проставляется индикация отсутствия такового
			card.SetDataValue(DataPath.Parse(ZeroImportIndication), "1");
			return card;
		}

		private static Stream GetSourceDocumentStream() {
			var doc = new XmlDocument();
			doc.LoadXml(ZeroDocumentTemplate);
			var stream = new MemoryStream();
			doc.Save(stream);
			stream.Position = 0;
			return stream;
		}
	}
}
