/*
 * Splits one progress target into shares: the constructor sets its scale to 10000 steps, and each
 * CreateProgressPart call reserves a fraction of it and returns a PartialProcessProgress that adds
 * its completed fraction times that share to the target.
 */
using System;

namespace Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress
{
    /// <summary>
    /// Класс-агрегатор прогресса
    /// </summary>
    public class ProcessProgressAggregator
    {
        #region Закрытые поля

        private readonly IProcessProgress _agregateProgressTo;

        private double _allocated;

        #endregion Закрытые поля

        #region Конструкторы

        public ProcessProgressAggregator(IProcessProgress agregateProgressTo)
        {
            this._agregateProgressTo = agregateProgressTo;
            // With this scale, a 0.25 part that completes all its steps adds 10000 * 1 * 0.25 =
            // 2500 steps.
            this._agregateProgressTo.StepCount = 10000;
        }

        #endregion Конструкторы

        #region Открытые методы

        /// <summary>
        /// Создание подчиненного экземпляра прогресса
        /// </summary>
        /// <param name="part">Доля от родительской операции (от 0 до 1)</param>
        public IProcessProgress CreateProgressPart(double part)
        {
            if (part > 1 || part <= 0)
            {
                throw new ArgumentOutOfRangeException("part", "Вносимый вклад в прогресс должен быть в пределах от 0 до 1(единицу включая)");
            }

            // Shares are never released, so after parts of 0.5 and 0.5 any further request throws.
            if (_allocated + part > 1)
            {
                throw new ArgumentOutOfRangeException("part", "Невозможно выделить требуемую долю"); 
            }

            _allocated += part;

            return new PartialProcessProgress(_agregateProgressTo, part);
        }

        #endregion Открытые методы
    }
}
