namespace Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress
{
    /// <summary> Аглегатор частичных процессов, процессов составляющих лишь часть от общего объема </summary>
    public interface IProcessProgressAgregator
    {
        /// <summary> Создает пустой прогресс </summary>
        /// <param name="part">Доля, занимаемая процессом в пределах родительского, в процентах от 0 до 1, для частичных 
        /// процессов</param>
        IProcessProgress CreateProgressPart(double part);
    }
}
