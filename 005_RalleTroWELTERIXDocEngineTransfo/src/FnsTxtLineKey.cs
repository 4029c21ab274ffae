using System;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
	/// <summary>
	/// Представляет ключ для строки текстового файла ФНС TXT. Содержит имя и порядковый номер строки.
	/// </summary>
	internal class FnsTxtLineKey
	{
		private readonly string _name;
		private readonly int _index;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="FnsTxtLineKey"/>, указывая, что объект представляет
		/// ключ для строки текстового файла ФНС TXT.
		/// </summary>
		/// <param name="name">Имя строки</param>
		/// <param name="index">Порядок строки</param>
		public FnsTxtLineKey(string name, int index)
		{
			// An empty name is rejected too, even though the exception type names only null.
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException("name");

			_name = name;
			_index = index;
		}

		public FnsTxtLineKey(string name)
			: this(name, 0)
		{
		}

		public string Name
		{
			get { return _name; }
		}

		public int Index
		{
			get { return _index; }
		}

		public override bool Equals(object obj)
		{
			var other = obj as FnsTxtLineKey;
			if (other == null)
				return false;

			// Two keys are equal only when both the name and the occurrence number match. The hash
			// code combines the same two fields.
			return object.Equals(_name, other._name) && object.Equals(_index, other._index);
		}

		public override int GetHashCode()
		{
			return _name.GetHashCode() ^ _index.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("[{0}, {1}]", _name, _index);
		}
	}
}
