/*
 * Holds width, height and font size differences for a text box. Each constructor sets only some of
 * these values and leaves the rest at 0. The properties are read-only, but the fields are
 * internal, so code in the same assembly can still change them directly.
 */
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions
{
	internal class TextBoxDynamicModification
	{
		internal double _widthDifference;
		internal double _heightDifference;
		internal double _fontSizeDifference;

		internal TextBoxDynamicModification(double widthDifference, double heightDifference)
		{
			_widthDifference = widthDifference;
			_heightDifference = heightDifference;
		}

		internal TextBoxDynamicModification(double fontSizeDifference)
		{
			_fontSizeDifference = fontSizeDifference;
		}

		internal TextBoxDynamicModification(double widthDifference, double heightDifference, double fontSizeDifference)
		{
			_widthDifference = widthDifference;
			_heightDifference = heightDifference;
			_fontSizeDifference = fontSizeDifference;
		}

		internal double WidthDifference
		{
			get
			{
				return _widthDifference;
			}
		}

		internal double HeightDifference
		{
			get
			{
				return _heightDifference;
			}
		}

		internal double FontSizeDifference
		{
			get
			{
				return _fontSizeDifference;
			}
		}
	}
}
