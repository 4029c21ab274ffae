namespace Jalmevo.WELTERIX.DocEngine.Interaction
{
    using System.Collections.Generic;

    /// <summary> Интерфейсная сборка: исходный файл </summary>
    public interface ISourceFile
    {
        /// <summary> Путь к файлу</summary>
        string FilePath { get; }

        /// <summary> Краткое наименование формата файла </summary>
        string FileFormatName { get; }

        /// <summary>
        ///     Дополнительные атрибуты, произвольные вычисляемые или хранимые атрибуты, значения которых можно назначить/получить
        ///     на этапе импорта в пакет <see cref="ITransmissionPackage" />или на этапе экспорта из пакета
        ///     <see cref="ITransmissionPackage" />
        /// </summary>
        IDictionary<string, string> AdditionalValues { get; }
    }
}
