namespace Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress
{
    using System;

    /// <summary>
    /// Агрегатор одинаковых процессов, одинаково по продолжительности исполнения процессы.
    /// <remarks>Внимание! у результирующего процесса StepCount устанавливается в 10000, ProgressValue во время выполнения будет меняться в пределах 0-10000</remarks>
    /// </summary>
    public class EqualProcessProgressAggregator : IEqualProcessProgressAggregator
    {
        private readonly IProcessProgress _agregateProgressTo;
        private readonly int _numberOfProcesses;
        private readonly double _part;
        private int _allocatedProcesses;

        /// <summary> Конструктор класса </summary>
        /// <param name="agregateProgressTo">Результирующий процесс</param>
        /// <param name="numberOfProcesses">Количество агрегируемых процессов</param>
        public EqualProcessProgressAggregator(IProcessProgress agregateProgressTo, int numberOfProcesses)
        {
            // Zero or negative would make the share infinite or negative.
            if (numberOfProcesses <= 0d)
            {
                throw new ArgumentOutOfRangeException("numberOfProcesses", "Количество агрегируемых процессов должно быть больше 0");
            }
            _agregateProgressTo = agregateProgressTo;
            // Fixes the resulting scale at 10000 steps, so the parts together fill 0..10000
            // whatever the previous StepCount was.
            _agregateProgressTo.StepCount = 10000;
            _numberOfProcesses = numberOfProcesses;
            // Each part gets an equal share of the whole, e.g. 4 processes give 0.25, so each part
            // covers up to 2500 of the 10000 steps.
            _part = 1 / (double)_numberOfProcesses;
        }

        public int NumberOfProcesses
        {
            get { return _numberOfProcesses; }
        }

        /// <summary> Создает эквивалентный процесс для агрегирования </summary>
        public IProcessProgress CreateProgressPart()
        {
            // Allows at most NumberOfProcesses parts; one more would push the total share above 1.
            if (_allocatedProcesses + 1 > _numberOfProcesses)
            {
                throw new InvalidOperationException(
                    string.Format("Невозможно выделить процесс, достигнуто максимальное количество дочерних процессов ({0})", _numberOfProcesses));
            }
            // Counted only after the check passes, so a rejected call leaves the count unchanged.
            _allocatedProcesses++;
            return new PartialProcessProgress(_agregateProgressTo, _part);
        }
    }
}
