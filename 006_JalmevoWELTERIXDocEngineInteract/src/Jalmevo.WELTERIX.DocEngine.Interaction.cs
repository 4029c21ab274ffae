namespace Jalmevo.WELTERIX.DocEngine.Interaction
{
    using System;
    using System.Collections.Generic;

    /// <summary> Исходный файл </summary>
    [Serializable]
    public class SourceFile : ISourceFile
    {
        /// <summary>
        /// Stays null until AdditionalValues is first read.
        /// </summary>
        private IDictionary<string, string> _additionalValues;

        /// <summary> Создание экземпляра  <see cref="SourceFile" /> </summary>
        /// <param name="filePath">Путь к файлу</param>
        /// <param name="fileFormatName">Краткое наименование формата файла</param>
        public SourceFile(string filePath, string fileFormatName)
        {
            // Values are stored as given, with no check for null or empty.
            FilePath = filePath;
            FileFormatName = fileFormatName;
        }

        /// <summary> Путь к файлу</summary>
        public string FilePath { get; set; }

        /// <summary> Краткое наименование формата файла </summary>
        public string FileFormatName { get; set; }

        /// <summary>
        ///     Дополнительные атрибуты, произвольные вычисляемые или хранимые атрибуты, значения которых можно назначить/получить
        ///     на этапе импорта в пакет <see cref="ITransmissionPackage" />или на этапе экспорта из пакета
        ///     <see cref="ITransmissionPackage" />
        /// </summary>
        public IDictionary<string, string> AdditionalValues
        {
            // Created on first read, so callers never see null and can add attributes without
            // checking; there is no setter, so the dictionary can be filled but not replaced.
            get { return _additionalValues ?? (_additionalValues = new Dictionary<string, string>()); }
        }
    }
}
