/*
 * Covers how template page file names are ordered and how length strings in templates are turned
 * into WPF units, with comparisons to six decimal places.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls;
using Xunit;

namespace WELTERIX.DocEngine.Tests.Pdf
{
    /// <summary>
    /// The parts of the XAML print templates that need no WPF at run time.
    /// </summary>
    public class TemplateTests
    {
        /// <summary>
        /// A WPF unit is 1/96 inch and an inch is 2.54 cm, so one centimetre is about 37.795 units.
        /// </summary>
        private const double PixelsPerCentimeter = 96 / 2.54;

        [Fact]
        public void PageNamesComparerOrdersPagesByNumber()
        {
            var pages = new SortedDictionary<string, string>(new PageNamesComparer())
            {
                { "PrintablePage_10.xaml", "" },
                { "PrintablePage_2.xaml", "" },
                { "PrintablePage_1.xaml", "" }
            };

            // Plain string order would put PrintablePage_10 before PrintablePage_2; the comparer
            // must order by the number.
            Assert.Equal(new[] { "PrintablePage_1.xaml", "PrintablePage_2.xaml", "PrintablePage_10.xaml" }, pages.Keys.ToArray());
        }

        [Fact]
        public void PageNamesComparerRejectsOtherNames()
        {
            Assert.Throws<ArgumentException>(() => new PageNamesComparer().Compare("PrintablePage_1.xaml", "properties"));
        }

        [Fact]
        public void PrintableLengthConverterReadsUnitsWithCentimetresByDefault()
        {
            var converter = new PrintableLengthConverter();

            Assert.Equal(PixelsPerCentimeter, (double)converter.ConvertFromInvariantString("1cm"), 6);
            Assert.Equal(PixelsPerCentimeter, (double)converter.ConvertFromInvariantString("10mm"), 6);
            // A bare number counts as centimetres, so 2.5 gives about 94.49 units.
            Assert.Equal(2.5 * PixelsPerCentimeter, (double)converter.ConvertFromInvariantString("2.5"), 6);
        }

        [Fact]
        public void PrintableSizeAndPointConvertersReadTwoLengths()
        {
            var size = (Size)new PrintableSizeConverter().ConvertFromInvariantString("1,2");
            // Two comma-separated lengths, each with its own unit and an optional space after the
            // comma: "10mm, 2.5" gives X of 1 cm and Y of 2.5 cm.
            var point = (Point)new PrintablePointConverter().ConvertFromInvariantString("10mm, 2.5");

            Assert.Equal(PixelsPerCentimeter, size.Width, 6);
            Assert.Equal(2 * PixelsPerCentimeter, size.Height, 6);
            Assert.Equal(PixelsPerCentimeter, point.X, 6);
            Assert.Equal(2.5 * PixelsPerCentimeter, point.Y, 6);
        }
    }
}
