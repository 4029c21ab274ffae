/*
 * Turns a date control and its data string into three printable text lines for day, month and
 * year, laid out left to right. The data is first parsed with DateTime.TryParse. If that fails,
 * the components are cut from fixed character positions instead. Each component's X position is
 * the previous one plus its cell width times its character count plus the control's gap between
 * components.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using RalleTro.WELTERIX.DocEngine;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.TableDimensions;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
	internal class PdfFixedDataCreator
	{
		private IPdfFontCreator PdfFontCreator { get; set; }
		private IPdfFixedTextCreator PdfFixedTextCreator { get; set; }

		public PdfFixedDataCreator(IPdfFontCreator pdfFontCreator, IPdfFixedTextCreator pdfFixedTextCreator)
		{
			this.PdfFontCreator = pdfFontCreator;
			this.PdfFixedTextCreator = pdfFixedTextCreator;
		}

		public IList<IPrintableElement> CreatePrintableElement(Control xamlControl, string data, IElementDynamicLocationData dynamicLocationData)
		{
			IList<IPrintableElement> result = new List<IPrintableElement>();
			
			// Both casts throw InvalidCastException unless the control is a Date and also
			// implements IPrintableGeometryInfo.
			Date dateControl = (Date)xamlControl;
			IPrintableGeometryInfo printableGeometry = (IPrintableGeometryInfo)xamlControl;

			// A dynamic location, when applied, replaces the designed location for all three
			// components. Point is a struct, so moving it below leaves the source values
			// unchanged.
			Point point = dynamicLocationData.ApplyDynamicLocation ? dynamicLocationData.DynamicLocation : printableGeometry.PrintableLocation;

			string day, month, year;
			DateTime date;
			// DateTime.TryParse follows the current culture, so text it accepts yields zero-padded
			// parts, for example 4, 7 and 2023 become "04", "07" and "2023".
			if (DateTime.TryParse(data, out date))
			{
				year = date.Year.ToString("0000");
				month = date.Month.ToString("00");
				day = date.Day.ToString("00");
			}
			else
			{
				day = GetDay(data);
				month = GetMonth(data);
				year = GetYear(data);
			}

			result.Add(PdfFixedTextCreator.CreateFixedTextBoxLine(xamlControl, day, point));
			// Example: cell width 10, two day characters and a gap of 5 move X by 10*2+5 = 25
			// before the month is placed.
			point.X = point.X + (dateControl.PrintableCellSize.Width * day.Length + dateControl.PrintableDateComponentHorizontalGap);
			result.Add(PdfFixedTextCreator.CreateFixedTextBoxLine(xamlControl, month, point));
			// The year is placed last, so its width (four cells when parsed or blank) adds nothing
			// further.
			point.X = point.X + (dateControl.PrintableCellSize.Width * month.Length + dateControl.PrintableDateComponentHorizontalGap);
			result.Add(PdfFixedTextCreator.CreateFixedTextBoxLine(xamlControl, year, point));
			
			return result;
		}
	
		/// <summary>
		/// Reads characters 8 and 9. The month uses characters 5 and 6 and the year characters 0 to
		/// 3, so a text such as "2023-07-04" splits into "04", "07" and "2023".
		/// </summary>
		string GetDay(string data)
		{
			// Text shorter than 10 characters yields blanks.
			if (String.IsNullOrEmpty(data) || data.Length < 10)
			{
				return new string(' ', 2);
			}

			return data.Substring(8, 2);
		}

		string GetMonth(string data)
		{
			if (String.IsNullOrEmpty(data) || data.Length < 10)
			{
				return new string(' ', 2);
			}
			return data.Substring(5, 2);
		}

		/// <summary>
		/// Blank year is four spaces so it keeps the width of a four-digit year.
		/// </summary>
		string GetYear(string data)
		{
			if (String.IsNullOrEmpty(data) || data.Length < 10)
			{
				return new string(' ', 4);
			}

			return data.Substring(0, 4);
		}
	}
}
