namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Произвольная строчка текста.
	/// </summary>
	public class TextBox : Rectangle
	{
		/// <summary>
		/// Значение строки.
		/// </summary>
		protected string _text;
		/// <summary>
		/// Шрифт
		/// </summary>
		protected new Font _font;
		/// <summary>
		/// Цвет текста
		/// </summary>
		protected System.Drawing.Color _fontcolor;
		/// <summary>
		/// Гориз. выравнивание
		/// </summary>
		protected int _text_alignment_h = -1;
		/// <summary>
		/// Верт. выравнивание.
		/// </summary>
		protected int _text_alignment_v = -1;
		/// <summary>
		/// Внутр. отступы
		/// </summary>
		protected System.Drawing.RectangleF _paddings = new System.Drawing.RectangleF(2, 2, 2, 2);
		/// <summary>
		/// Фоновая картинка.
		/// </summary>
		protected System.Drawing.Image _bgImage;

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		/// <summary>
		/// This hides Rectangle.Font with its own field. Setting the font through a Rectangle
		/// reference does not change this value.
		/// </summary>
		public new Font Font
		{
			get { return _font; }
			set { _font = value; }
		}

		public System.Drawing.Color FontColor
		{
			get { return _fontcolor; }
			set { _fontcolor = value; }
		}

		public System.Drawing.Image BGImage
		{
			get { return _bgImage; }
			set { _bgImage = value; }
		}

		/// <summary>
		/// Defaults to -1, the same number as BorderType.UNDEFINED.
		/// </summary>
		public int TextAlignmentH
		{
			get { return _text_alignment_h; }
			set { _text_alignment_h = value; }
		}

		public int TextAlignmentV
		{
			get { return _text_alignment_v; }
			set { _text_alignment_v = value; }
		}

		/// <summary>
		/// The four padding values are stored in a RectangleF and default to 2 each.
		/// </summary>
		public System.Drawing.RectangleF Paddings
		{
			get { return _paddings; }
			set { _paddings = value; }
		}
	}
}
