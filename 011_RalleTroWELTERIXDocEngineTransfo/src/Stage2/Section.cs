/*
 * Holds a section's printable WPF pages and groups in insertion order, along with binding,
 * multiplicity, optionality, name and export-condition settings. Both lists are created once and
 * returned directly by their getters, so callers can also change them through those getters, not
 * only through the Add methods.
 */
using System.Collections.Generic;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2 {
    /// <summary>
    ///     A document section made of printable pages and groups.
    /// </summary>
    internal class Section {
        private readonly IList<PrintableWpfPage> _printableWpfPage = new List<PrintableWpfPage>();
        private readonly IList<Group> _groups = new List<Group>();

        public IList<PrintableWpfPage> PrintableWpfPages {
            get { return _printableWpfPage; }
        }

        public void AddPrintableWpfPage(PrintableWpfPage printableWpfPage) {
            _printableWpfPage.Add(printableWpfPage);
        }

        public IList<Group> Groups {
            get { return _groups; }
        }

        public void AddGroup(Group group) {
            _groups.Add(group);
        }

        public string BoundTo { get; set; }

        public bool IsMultiple { get; set; }

        public bool IsOptional { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Unlike the other settings, this one is internal, so it can only be read from within this
        /// assembly.
        /// </summary>
        internal string OptionalExportCondition { get; set; }
    }
}
