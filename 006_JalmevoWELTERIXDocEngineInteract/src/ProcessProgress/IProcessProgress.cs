using System;

namespace Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress
{
    /// <summary>
    /// Интерфейс объекта, который может отловить Progress у вызывающего класса
    /// </summary>
    public interface IProcessProgress
    {
        /// <summary>
        /// Количество шагов для заполнения индиаторной шкалы
        /// </summary>
        int StepCount { get; set; } 
        
        /// <summary>
        /// Количество пройденных шагов
        /// </summary>
        int CompletedSteps { get; set; }
    }
}
