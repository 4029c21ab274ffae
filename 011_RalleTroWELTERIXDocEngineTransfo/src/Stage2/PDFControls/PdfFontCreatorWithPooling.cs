/*
 * Wraps another IPdfFontCreator and routes its fonts through pools, one for model fonts and one
 * for System.Drawing fonts, so repeated requests can get back a pooled instance.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    using System.Windows.Controls;

    using PrintableModel;

    using FontDrawing = System.Drawing.Font;

    internal class PdfFontCreatorWithPooling : IPdfFontCreator
    {
        readonly IPdfFontCreator _baseCreator;

        readonly ObjectPool<Font> _fontPool = new ObjectPool<Font>();

        readonly ObjectPool<FontDrawing> _systemFontPool = new ObjectPool<FontDrawing>();

        readonly Font _defaultFont;

        public PdfFontCreatorWithPooling(IPdfFontCreator baseCreator)
        {
            _baseCreator = baseCreator;
            // The default font is made once here; CreateDefautFont returns this same instance on
            // every call.
            _defaultFont = _baseCreator.CreateDefautFont();
        }

        public Font CreateDefautFont()
        {
            return _defaultFont;
        }

        public Font CreateFont(Control xamlControl)
        {
            var font = _baseCreator.CreateFont(xamlControl);
            return _fontPool.GetPooled(font);
        }

        public FontDrawing CreateSystemDrawingFont(Control xamlControl)
        {
            var font = _baseCreator.CreateSystemDrawingFont(xamlControl);
            return _systemFontPool.GetPooled(font);
        }

        /// <summary>
        /// Pools a font that did not come from the base creator and returns whatever the pool hands
        /// back.
        /// </summary>
        public Font AddFont(Font font)
        {
            return _fontPool.GetPooled(font);
        }
    }
}
