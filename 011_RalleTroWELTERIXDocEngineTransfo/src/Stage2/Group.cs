/*
 * A named group that collects printable WPF pages. It starts with the page passed to its
 * constructor, and AddPrintableWpfPage appends more.
 */
using System.Collections.Generic;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2
{
    internal class Group
    {
        #region конструкторы

        internal Group(string name, PrintableWpfPage printableWpfPage)
        {
            Name = name;
            AddPrintableWpfPage(printableWpfPage);
        }

        #endregion конструкторы

        #region свойства

        private readonly IList<PrintableWpfPage> _printableWpfPage = new List<PrintableWpfPage>();

        public void AddPrintableWpfPage(PrintableWpfPage printableWpfPage)
        {
            _printableWpfPage.Add(printableWpfPage);
        }

        /// <summary>
        /// Returns the group's own list rather than a copy, so changes made through it affect the
        /// group.
        /// </summary>
        public IList<PrintableWpfPage> PrintableWpfPages
        {
            get
            {
                return _printableWpfPage;
            }
        }

        public string Name { get; set; }
        #endregion свойства
    }
}
