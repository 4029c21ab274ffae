namespace RalleTro.WELTERIX.DocEngine.Transformation.PrintableModel
{
	/// <summary>
	/// Штрих-код в формате EAN-8.
	/// </summary>
	public class Ean8BarCode : EanBarCode
	{
		protected override int ValueLength
		{
			// Values for this class must be exactly 8 digits.
			get { return 8; }
		}
	}
}
