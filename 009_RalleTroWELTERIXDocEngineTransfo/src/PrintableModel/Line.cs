/*
 * Straight line element from Start to End, with an integer border code, a colour (black by
 * default) and a width (1 by default).
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	public class Line : PrintableElement
	{
		protected System.Drawing.PointF _start;
		protected System.Drawing.PointF _end;

		/// <summary>
		/// Plain integer with no check: any value is stored as given.
		/// </summary>
		protected int _border;

		public System.Drawing.PointF Start
		{
			get { return _start; }
			set { _start = value; }
		}

		public System.Drawing.PointF End
		{
			get { return _end; }
			set { _end = value; }
		}

		public int Border
		{
			get { return _border; }
			set { _border = value; }
		}

		/// <summary>
		/// Цвет линии.
		/// </summary>
		protected System.Drawing.Color _linecolor = System.Drawing.Color.Black;

		/// <summary>
		/// Толщина линии.
		/// </summary>
		protected float _linewidth = 1;

		public System.Drawing.Color LineColor
		{
			get { return _linecolor; }
			set { _linecolor = value; }
		}

		public float LineWidth
		{
			get { return _linewidth; }
			set { _linewidth = value; }
		}
	}
}
