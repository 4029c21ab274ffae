namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Картинка
	/// </summary>
	public class Image : Rectangle
	{
		/// <summary>
		/// This class holds a reference only; it does not create or dispose the image.
		/// </summary>
		protected System.Drawing.Image _img;

		/// <summary>
		/// Данные картинки.
		/// </summary>
		public System.Drawing.Image _Image
		{
			get { return _img; }
			set { _img = value; }
		}
	}
}
