namespace Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress
{
    /// <summary> Аглегатор частичных процессов, процессов составляющих лишь часть от общего объема </summary>
    public interface IEqualProcessProgressAggregator
    {
        /// <summary>
        /// Upper limit on how many times CreateProgressPart can be called.
        /// </summary>
        int NumberOfProcesses { get; }

        /// <summary> Создает пустой прогресс </summary>
        IProcessProgress CreateProgressPart();
    }
}
