/*
 * Holds settable per-page settings (section identity and flags, numbering, binding, border kind,
 * export condition, grouping and orientation) with no logic of its own. Any values not set remain
 * the C# defaults.
 */
using System.Windows.Controls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class PageDescriptor
    {
        public string SectionName
        {
            get;
            set;
        }

        public bool SectionIsMultiple
        {
            get;
            set;
        }

        public int PageNumber
        {
            get;
            set;
        }

        public string BoundTo
        {
            get;
            set;
        }

        public StandardPageBorderKind StandardPageBorder
        {
            get;
            set;
        }

        public bool SectionIsOptional
        {
            get;
            set;
        }

        public string OptionalExportCondition
        {
            get;
            set;
        }

        public string GroupName
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so null distinguishes "no orientation given" from an explicit Horizontal or
        /// Vertical.
        /// </summary>
        public Orientation? Orientation
        {
            get;
            set;
        }

        public bool SectionIsDynamicNumeration
        {
            get;
            set;
        }
    }
}
