using System;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
    /// <summary>
    /// Строка, в которой записано некоторое значение.
    /// </summary>
    public class FnsTxtValueLine : FnsTxtLine
    {
        private const char Delimiter = ':';

        private readonly string _key;
        private string _value;

        //если true, то значение требуется получить в последнюю очередь
        private readonly bool _delayed;

        public FnsTxtValueLine(string key, string value, bool delayed)
        {
            _key = key;
            _value = value;
            _delayed = delayed;
        }

        /// <summary>
        /// Конструктор для создания строки.
        /// </summary>
        /// <param name="key">Ключ.</param>
        /// <param name="value">Значение.</param>
        public FnsTxtValueLine(string key, string value) :
            this(key, value, false)
        {
        }
        
        /// <summary>
        /// Конструктор для чтения и последующего разбора строки из файла.
        /// </summary>
        /// <param name="lineAsString">Строка.</param>
        public FnsTxtValueLine(string lineAsString)
        {
            // Only the first ':' splits the line, so the value may itself contain colons; for
            // example "A:1:2" gives key "A" and value "1:2".
            var pos = lineAsString.IndexOf(Delimiter);
            
            if (pos < 0)
            {
                throw new ArgumentOutOfRangeException("lineAsString", string.Format("Строка не содержит разделителя '{0}' :\r\n{1}", Delimiter, lineAsString));
            }

            // Lines read from a file are never delayed.
            _key = lineAsString.Substring(0, pos);
            _value = lineAsString.Substring(pos+1);
        }

        /// <summary>
        /// Содержит запись ключа в файле.
        /// </summary>
        public string Key
        {
            get { return _key; }
        }

        /// <summary>
        /// Содержит сохраненное в строке значение.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public bool Delayed
        {
            get
            {
                return _delayed;
            }
        }

        internal static bool CanCreate(string lineAsString)
        {
            var pos = lineAsString.IndexOf(Delimiter);
            // A position of 0 means an empty key, so a line starting with ':' is rejected here,
            // although the parsing constructor would accept it.
            return (pos > 0);
        }

        public override string ToString()
        {
            // A null value is written as an empty text after the colon.
            return string.Format("{0}:{1}", _key, _value);
        }
    }
}
