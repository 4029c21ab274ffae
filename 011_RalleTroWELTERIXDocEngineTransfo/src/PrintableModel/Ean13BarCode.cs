/*
 * Sets ValueLength to 13, so EanBarCode validation accepts exactly thirteen digits.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel
{
	internal class Ean13BarCode : EanBarCode, IEan13BarCode
	{
		#region Overrides of EanBarCode

		protected override int ValueLength
		{
			get
			{
				return 13;
			}
		}

		#endregion
	}
}
