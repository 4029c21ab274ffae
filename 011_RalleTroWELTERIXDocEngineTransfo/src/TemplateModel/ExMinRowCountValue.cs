using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
	/// <summary>
	///   Минимальное количество строк динамическое количество строк таблицы.
	/// </summary>
	[DataContract]
	public class ExMinRowCountValue : IMinRowCountValue
	{
		/// <summary>
		/// Уровень ZIndex дочерней DynamicTable для применения отступов
		/// </summary>
		[DataMember]
		public int Level
		{ get; private set; }

		/// <summary>
		/// Минимальное число сток динамической таблицы для этого уровня ZIndex
		/// </summary>
		[DataMember]
		public int Value
		{ get; private set; }

		/// <summary>
		/// Создает значения минимального кол-ва строк для уровня вложенности ZInedex контролей
		/// </summary>
		/// <param name="level">Уровень ZIndex дочерней DynamicTable для применения отступов</param>
		/// <param name="value">Минимальное число сток динамической таблицы для этого уровня ZIndex</param>
		public static IMinRowCountValue Create (int level, int value)
		{
			// The private setters make Create the only way to set these values in code.
			// Deserialization still fills them.
			return new ExMinRowCountValue { Level = level, Value = value };
		}
	}
}
