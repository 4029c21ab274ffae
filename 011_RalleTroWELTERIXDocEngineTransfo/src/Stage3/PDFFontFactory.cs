using System;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using Font = RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel.Font;
using iFont = iTextSharp.text.Font;
using iDocument = iTextSharp.text.Document;
using Rectangle = iTextSharp.text.Rectangle;
using System.Windows;
using PdfPTable = iTextSharp.text.pdf.PdfPTable;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage3 {
	/// <summary>
	/// Фабрика шрифтов для PDF документа
	/// </summary>
	internal class PDFFontFactory {
		/// <summary>
		/// Used both as the arial regular file and as the final fallback in GetFont.
		/// </summary>
		private const string DefaultFontName = "arial.ttf";

		private static string _systemFontsDirectoryPath;

		/// <summary>
		/// Путь к каталогу системных шрифтов
		/// </summary>
		private static string SystemFontsDirectoryPath {
			get {
				if (_systemFontsDirectoryPath == null) {
					// Fonts are looked up in the system fonts folder.
					_systemFontsDirectoryPath = Environment.GetFolderPath(Environment.SpecialFolder.Fonts) + Path.DirectorySeparatorChar;
				}
				return _systemFontsDirectoryPath;
			}
		}

		/// <summary>
		/// Возвращает базовый шрифт PDF в соответствии с параметрами шрифта
		/// </summary>
		/// <param name="f">параметры шрифта</param>
		/// <returns>базовый шрифт PDF</returns>
		public static BaseFont GetFont(Font f) {
			// Fonts built into iTextSharp are created by name and are not embedded.
			if (iFont.GetFamilyIndex(f.FontFamily) > -1) {
				return BaseFont.CreateFont(f.FontFamily, BaseFont.IDENTITY_H, false);
			}

			// Any failure while loading the mapped TTF file falls back to plain Arial.
			try {
				return BaseFont.CreateFont(GetFontFilePath(f), BaseFont.IDENTITY_H, true);
			}
			catch (Exception) {
			}

			return BaseFont.CreateFont(SystemFontsDirectoryPath + DefaultFontName, BaseFont.IDENTITY_H, false);
		}

		/// <summary>
		/// Возвращает путь к файлу TTF в соответствии с параметрами шрифта
		/// </summary>
		/// <param name="f">параметры шрифта</param>
		/// <returns>путь к файлу TTF</returns>
		private static String GetFontFilePath(Font f) {
			// Families that match none of the names below get Tahoma regular. Matching is by
			// substring, so "Times New Roman" maps to the times files.
			var res = "tahoma.ttf";
			if (f.FontFamily.ToLower().Contains("times")) {
				if (f.Bold && f.Italic) {
					res = "timesbi.ttf";
				}
				else if (f.Bold) {
					res = "timesbd.ttf";
				}
				else if (f.Italic) {
					res = "timesi.ttf";
				}
				else {
					res = "times.ttf";
				}
			}
			else if (f.FontFamily.ToLower().Contains("arial")) {
				if (f.Bold && f.Italic) {
					res = "arialbi.ttf";
				}
				else if (f.Bold) {
					res = "arialbd.ttf";
				}
				else if (f.Italic) {
					res = "ariali.ttf";
				}
				else {
					res = DefaultFontName;
				}
			}
			else if (f.FontFamily.ToLower().Contains("tahoma")) {
				// Tahoma has no italic file here, so italic is dropped.
				if (f.Bold) {
					res = "tahomabd.ttf";
				}
				else {
					res = "tahoma.ttf";
				}
			}
			else if (f.FontFamily.ToLower().Contains("verdana")) {
				// For Verdana and Segoe UI, bold wins over italic, so bold italic gives the bold
				// file.
				if (f.Bold) {
					res = "verdanab.ttf";
				}
				else if (f.Italic) {
					res = "verdanai.ttf";
				}
				else {
					res = "verdana.ttf";
				}
			}
			else if (f.FontFamily.ToLower().Contains("segoe ui")) {
				if (f.Bold) {
					res = "segoeuib.ttf";
				}
				else if (f.Italic) {
					res = "segoeuii.ttf";
				}
				else {
					res = "segoeui.ttf";
				}
			}

			return SystemFontsDirectoryPath + res;
		}
	}
}
