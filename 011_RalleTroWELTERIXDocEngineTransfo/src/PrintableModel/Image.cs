/*
 * Rectangle element carrying a System.Drawing image, exposed read-only through IImage and settable
 * through _Image.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	internal class Image : Rectangle, IImage
	{
		#region Properties


		/// <summary>
		/// Получает или задает изображение.
		/// </summary>
		public System.Drawing.Image _Image
		{
			get; set;
		}

		System.Drawing.Image IImage.Image
		{
			get
			{
				return _Image;
			}
		}
		#endregion
	}
}
