/*
 * Caches the row boxes built by PdfFixedTextCreator so that matching rows share one instance. The
 * base class still builds every row first, and CreateFixedTextBoxLine then swaps it for a stored
 * match when one exists.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    using System.Windows;
    using System.Windows.Controls;

    using PrintableModel;

    internal class PdfFixedTextCreatorWithPooling : PdfFixedTextCreator
    {
        readonly ObjectsStorage<IFixedTextBox, IFixedTextBox> _pool = new ObjectsStorage<IFixedTextBox, IFixedTextBox>();

        public PdfFixedTextCreatorWithPooling(IPdfFontCreator pdfFontCreator)
            : base(pdfFontCreator)
        {
        }

        protected override IFixedTextBox CreateFixedTextBoxLine(Control xamlControl, Point location, string data, int rowIndex)
        {
            var intermediateFixedTextBox = base.CreateFixedTextBoxLine(xamlControl, location, data, rowIndex);
            // The fresh box itself is the lookup key; on a hit it is discarded and callers share
            // the stored object.
            var pooledObject = _pool.GetObject(intermediateFixedTextBox);
            if (pooledObject != null)
            {
                return pooledObject;
            }

            _pool.AddObject(intermediateFixedTextBox, intermediateFixedTextBox);
            return intermediateFixedTextBox;
        }
    }
}
