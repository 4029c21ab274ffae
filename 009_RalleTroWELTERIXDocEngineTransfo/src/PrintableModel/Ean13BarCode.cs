namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Штрих-код в формате EAN-13.
	/// </summary>
	public class Ean13BarCode : EanBarCode
	{
		protected override int ValueLength
		{
			// Values for this class must be exactly 13 digits.
			get { return 13; }
		}
	}
}
