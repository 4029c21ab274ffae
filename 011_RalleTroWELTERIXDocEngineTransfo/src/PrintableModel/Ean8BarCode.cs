/*
 * Sets ValueLength to 8, so EanBarCode validation accepts exactly eight digits.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	internal class Ean8BarCode : EanBarCode, IEan8BarCode
	{
		#region Overrides of EanBarCode

		protected override int ValueLength
		{
			get
			{
				return 8;
			}
		}

		#endregion
	}
}
