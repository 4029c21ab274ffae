namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
	/// <summary>
	/// Базовый класс для строки одного документа текстового файла шаблона ФНС TXT.
	/// </summary>
	public abstract class FnsTxtLine
	{
		/// <summary>
		/// Возвращает строку, сгенерированную для текущего экземпляра объекта.
		/// </summary>
		/// <returns>Строковое представление текущего объекта.</returns>
		public abstract override string ToString();
	}
}
