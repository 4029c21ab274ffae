namespace RalleTro.WELTERIX.DocEngine.ExLang
{
	/// <summary>
	/// Состояния с которыми может быть запущен вычислитель
	/// </summary>
	public enum EvaluatorState
	{
		/// <summary>
		/// Начальное состояние 
		/// </summary>
		EvaluationNotStarted = 0,
		/// <summary>
		/// Вычисление в процессе
		/// </summary>
		EvaluationInProgress = 1,
		/// <summary>
		/// Вычисление успешно завершено
		/// </summary>
		EvaluationComplete = 2,
		/// <summary>
		/// Возникла ошибка
		/// </summary>
		EvaluationError = 3
	}

	/// <summary>
	/// Интерфейс определяет состояние с которым запущен вычислитель
	/// </summary>
	public interface IEvaluatorStateKeeper
	{
		/// <summary>
		/// Holds the progress of a single run; see EvaluatorState for the allowed values.
		/// </summary>
		EvaluatorState EvaluatorState { get; set; }
		object EvaluationResult { get; set; }
		/// <summary>
		/// These two flags are kept separately from EvaluationResult, so a null result alone does
		/// not tell whether a value existed.
		/// </summary>
		bool ValueParsed { get; set; }
		bool ValueExists { get; set; }
	}
}
