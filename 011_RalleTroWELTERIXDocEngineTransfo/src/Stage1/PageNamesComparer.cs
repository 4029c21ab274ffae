/*
 * Orders printable page file names by the number after PrintablePage_, for both the non-generic
 * and the generic IComparer; any name not matching the expected pattern throws ArgumentException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
	/// <summary>
	/// Компаратор имен файлов печатных страниц. 
	/// </summary>
	public class PageNamesComparer : IComparer, IComparer<string>
	{
		/// <summary>
		/// Метод сравнивает два имени печатных страниц по их порядковым номерам. 
		/// </summary>
		public int Compare(object fileName1, object fileName2)
		{
			// A non-string argument becomes null through as, which Regex.IsMatch rejects with
			// ArgumentNullException.
			return CompareFileNames(fileName1 as string, fileName2 as string);
		}

		public int Compare(string fileName1, string fileName2)
		{
			return CompareFileNames(fileName1, fileName2);
		}

		private int CompareFileNames(string fileName1, string fileName2)
		{
			var regex = new Regex(@"PrintablePage_[\d]{1,}.xaml?$");

			if (!regex.IsMatch(fileName1))
			{
				throw new ArgumentException(fileName1 + @": имя файла не соответствует допустимому названию печатной страницы.");
			}

			if (!regex.IsMatch(fileName2))
			{
				throw new ArgumentException(fileName2 + @": имя файла не соответствует допустимому названию печатной страницы.");
			}

			// Stripping the prefix and extension leaves the number text, so PrintablePage_10.xaml
			// and PrintablePage_9.xaml compare as 10 and 9 and the result is 1, whereas plain
			// string order would put 10 first.
			fileName1 = fileName1.Replace("PrintablePage_", "").Replace(".xaml", "");
			fileName2 = fileName2.Replace("PrintablePage_", "").Replace(".xaml", "");

			var pageNumber1 = Convert.ToInt32(fileName1);
			var pageNumber2 = Convert.ToInt32(fileName2);

			if (pageNumber1 > pageNumber2)
			{
				return 1;
			}

			if (pageNumber1 < pageNumber2)
			{
				return -1;
			}

			return 0;
		}
	}
}
