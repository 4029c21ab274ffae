using System;

namespace Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress
{
    /// <summary>
    /// Класс, инкапсулирующий состояние операции по трекингу прогресса.с линкой на родительскую операцию 
    /// </summary>
    public class PartialProcessProgress : IProcessProgress
    {
        #region Закрытые поля

        private bool _initialized;
        private int _stepCount;
        private int _completedSteps;

        private readonly IProcessProgress _parrentProcess;
        private readonly double _part;
        private double _pendingParentSteps;

        #endregion // Закрытые поля

        #region Конструкторы

        public PartialProcessProgress(IProcessProgress parrentProcess, double part)
        {
            if (parrentProcess == null) throw new ArgumentNullException("parrentProcess");

            _parrentProcess = parrentProcess;
            this._part = part;
        }

        #endregion // Конструкторы

        #region Методы IProcessProgress

        /// <summary>
        /// Количество шагов для заполнения индиаторной шкалы
        /// </summary>
        public int StepCount
        {
            get
            {
                // StepCount must be set before any read or write of progress, because the share is
                // computed from it.
                if (!_initialized)
                {
                    throw new InvalidOperationException("Не инициализировано количество шагов");
                }
                return _stepCount;
            }
            set
            {
                // StepCount can be set only once. Changing it mid-run would distort the shares
                // already reported to the parent.
                if (_initialized)
                {
                    throw new InvalidOperationException("Количиество шагов было проинициализировано и не может быть изменено в процессе работы");
                }
                this._initialized = true;
                this._stepCount = value;
            }
        }

        /// <summary>
        /// Количество пройденных шагов
        /// </summary>
        public int CompletedSteps
        {
            get
            {
                if (!_initialized)
                {
                    throw new InvalidOperationException("Не инициализировано количество шагов");
                }

                return _completedSteps;
            }
            set
            {
                if (!_initialized)
                {
                    throw new InvalidOperationException("Не инициализировано количество шагов");
                }

                // Рассчитали сколько шагов было пройдено с учетом того, что вызов может быть как по инкременту (1 шаг) так и по декременту
                int stepsPartCompleted = Math.Abs(value - _completedSteps);
                // Example: a StepCount of 40 and a move of 1 step gives a partCompleted of 0.025.
                double partCompleted = ((double)stepsPartCompleted / (double)StepCount);

                // докладываем в родительскую операцию долю, с учетом доли, котороую занимает данная операция
                _pendingParentSteps += _parrentProcess.StepCount * partCompleted * _part;
                int wholeParentSteps = (int)_pendingParentSteps;
                _pendingParentSteps -= wholeParentSteps;
                _parrentProcess.CompletedSteps = _parrentProcess.CompletedSteps + wholeParentSteps;
                // The stored value is updated after reporting, so the next call measures its
                // difference from this value.
                this._completedSteps = value;
            }
        }

        #endregion // Методы IProcessProgress
    }
}
