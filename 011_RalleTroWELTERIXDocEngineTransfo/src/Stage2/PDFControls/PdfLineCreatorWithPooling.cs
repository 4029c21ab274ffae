/*
 * Decorates another IPdfLineCreator with a cache of lines keyed by the hash codes of location and
 * size. Both overloads look the key up first and call the base creator only on a miss, then store
 * its result. Later requests with the same key therefore return the same ILine instance, shared by
 * every caller.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    using System;
    using System.Windows;

    using DynamicLocation;

    using PrintableModel;

    using WpfControls;

    using Line = WpfControls.Line;

    internal class PdfLineCreatorWithPooling : IPdfLineCreator
    {
        readonly IPdfLineCreator _baseCreator;

        readonly ObjectsStorage<Tuple<int, int>, ILine> _lines = new ObjectsStorage<Tuple<int, int>, ILine>();

        public PdfLineCreatorWithPooling(IPdfLineCreator baseCreator)
        {
            _baseCreator = baseCreator;
        }

        public ILine CreatePrintableElement(Line lineControl, IElementDynamicLocationData dynamicLocationData)
        {
            IPrintableGeometryInfo printableLineControl = lineControl;
            var applyDynamicLocation = dynamicLocationData.ApplyDynamicLocation;
            // The location is resolved the same way the base creator resolves it, so the key
            // describes the line the base will build.
            var location = applyDynamicLocation ? dynamicLocationData.DynamicLocation : printableLineControl.PrintableLocation;
            var size = printableLineControl.PrintableSize;
            var key = GetKey(location, size);
            var line = _lines.GetObject(key);
            if (line == null)
            {
                line = _baseCreator.CreatePrintableElement(lineControl, dynamicLocationData);
                _lines.AddObject(key, line);
            }

            return line;
        }

        public ILine CreatePrintableElement(Point location, Size size)
        {
            var key = GetKey(location, size);
            var line = _lines.GetObject(key);
            if (line == null)
            {
                line = _baseCreator.CreatePrintableElement(location, size);
                _lines.AddObject(key, line);
            }

            return line;
        }

        /// <summary>
        /// The key holds the CalculateHashCode results rather than the coordinates, so lookups
        /// depend on those hash values alone.
        /// </summary>
        private Tuple<int, int> GetKey(Point location, Size size)
        {
            var locHash = location.CalculateHashCode();
            var sizeHash = size.CalculateHashCode();

            return Tuple.Create(locHash, sizeHash);
        }
    }
}
