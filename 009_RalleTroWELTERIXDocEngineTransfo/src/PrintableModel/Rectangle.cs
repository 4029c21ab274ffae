/*
 * Base for boxed printable elements: font, border code, border colour and width, fill and surround
 * colours, fill flag and rotation. Image and TextBox derive from it. TextBox declares its own
 * _font and Font with new, so a TextBox reached as a Rectangle exposes this class's separate font
 * field.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Прямоугольник.
	/// </summary>
	public class Rectangle : PrintableElement
	{
		/// <summary>
		/// Шрифт
		/// </summary>
		protected Font _font;
		/// <summary>
		/// Границы
		/// </summary>
		protected int _border;
		/// <summary>
		/// Закрашивать ли?
		/// </summary>
		protected bool _filled;
		/// <summary>
		/// Угол поворота
		/// </summary>
		protected float _RotationDegree;

		public Font Font
		{
			get { return _font; }
			set { _font = value; }
		}

		/// <summary>
		/// A plain int. BorderType's constants are bits that combine, for example
		/// TOP_BORDER|LEFT_BORDER = 5.
		/// </summary>
		public int Border
		{
			get { return _border; }
			set { _border = value; }
		}

		public System.Drawing.Color SurroundColor
		{
			get { return _surroundcolor; }
			set { _surroundcolor = value; }
		}


		public System.Drawing.Color BorderColor
		{
			get { return _bordercolor; }
			set { _bordercolor = value; }
		}

		public float BorderWidth
		{
			get { return _borderwidth; }
			set { _borderwidth = value; }
		}
		public System.Drawing.Color FillColor
		{
			get { return _fillcolor; }
			set { _fillcolor = value; }
		}

		public bool Filled
		{
			get { return _filled; }
			set { _filled = value; }
		}
		public float RotationDegree
		{
			get { return _RotationDegree; }
			set { _RotationDegree = value; }
		}

		/// <summary>
		/// Defaults: white surround and fill, and a black border of width 1.
		/// </summary>
		protected System.Drawing.Color _surroundcolor = System.Drawing.Color.White;
		protected System.Drawing.Color _bordercolor = System.Drawing.Color.Black;
		protected float _borderwidth = 1;
		protected System.Drawing.Color _fillcolor = System.Drawing.Color.White;
	}
}
