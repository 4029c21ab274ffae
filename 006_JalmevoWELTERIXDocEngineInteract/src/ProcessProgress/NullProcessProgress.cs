namespace Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress
{
    /// <summary>
    /// Пустой класс работы прогресса
    /// </summary>
    public class NullProcessProgress : IProcessProgress
    {
        /// <summary>
        /// Holds the values and reports them nowhere, so callers can pass it when no one tracks
        /// progress. StepCount starts at zero and CompletedSteps is explicitly zeroed.
        /// </summary>
        public NullProcessProgress()
        {
            this.CompletedSteps = 0;
        }

        #region Методы IProcessProgress

        /// <summary>
        /// Количество шагов для заполнения индиаторной шкалы
        /// </summary>
        public int StepCount { get; set; }

        /// <summary>
        /// Количество пройденных шагов
        /// </summary>
        public int CompletedSteps { get; set; }

        #endregion Методы IProcessProgress
    }
}
