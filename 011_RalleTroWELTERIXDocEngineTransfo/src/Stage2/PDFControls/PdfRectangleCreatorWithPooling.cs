/*
 * Caches the results of another IPdfRectangleCreator in three stores, one per method. Each method
 * builds a key and returns the stored value when GetObject gives a non-null result. Otherwise it
 * calls the base creator, stores what comes back and returns it. Repeated calls with the same key
 * get the same instance, including the same list from CreatePrintableElement, so a caller that
 * changes a returned object changes it for later callers too.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    using System;
    using System.Collections.Generic;
    using System.Windows;

    using DynamicLocation;

    using PrintableModel;

    using WpfControls;

    using Rectangle = WpfControls.Rectangle;

    internal class PdfRectangleCreatorWithPooling : IPdfRectangleCreator
    {
        readonly IPdfRectangleCreator _baseRectangleCreator;

        /// <summary>
        /// Keyed by the control instance plus the hash of its resolved location, so the same
        /// control placed at two locations gets two separate lists.
        /// </summary>
        readonly ObjectsStorage<Tuple<Rectangle, int>, IList<IPrintableElement>> _wpfControlAssociatedObjects = new ObjectsStorage<Tuple<Rectangle, int>, IList<IPrintableElement>>();

        /// <summary>
        /// Keyed by the location and size hashes plus border type and width, so outlines that
        /// differ only in width are kept apart.
        /// </summary>
        readonly ObjectsStorage<Tuple<int, int, int, float>, IPrintableElement> _borders = new ObjectsStorage<Tuple<int, int, int, float>, IPrintableElement>();

        /// <summary>
        /// Filled rectangles have no further settings, so the location and size hashes form the
        /// whole key.
        /// </summary>
        readonly ObjectsStorage<Tuple<int, int>, IPrintableElement> _filledRectangles = new ObjectsStorage<Tuple<int, int>, IPrintableElement>();

        public PdfRectangleCreatorWithPooling(IPdfRectangleCreator baseRectangleCreator)
        {
            _baseRectangleCreator = baseRectangleCreator;
        }

        public IList<IPrintableElement> CreatePrintableElement(Rectangle element, IElementDynamicLocationData dynamicLocationData)
        {
            IPrintableGeometryInfo printableElement = element;
            // Resolved here as in the base creator, so the key reflects where the rectangle will
            // be placed.
            var location = dynamicLocationData.ApplyDynamicLocation ? dynamicLocationData.DynamicLocation : printableElement.PrintableLocation;
            var key = GetWpfRectangleKey(element, location);
            var result = _wpfControlAssociatedObjects.GetObject(key);
            if (result != null)
            {
                return result;
            }

            result = _baseRectangleCreator.CreatePrintableElement(element, dynamicLocationData);
            _wpfControlAssociatedObjects.AddObject(key, result);
            return result;
        }

        public IPrintableElement CreateBorder(Point location, Size size, int borderType, float borderWidth)
        {
            var key = GetBorderKey(location, size, borderType, borderWidth);
            var border = _borders.GetObject(key);
            if (border != null)
            {
                return border;
            }

            border = _baseRectangleCreator.CreateBorder(location, size, borderType, borderWidth);
            _borders.AddObject(key, border);
            return border;
        }

        public IPrintableElement CreateFilledRectangle(Point location, Size size)
        {
            var key = GetFilledRectangleKey(location, size);
            var rectangle = _filledRectangles.GetObject(key);
            if (rectangle != null)
            {
                return rectangle;
            }

            rectangle = _baseRectangleCreator.CreateFilledRectangle(location, size);
            _filledRectangles.AddObject(key, rectangle);
            return rectangle;
        }

        private Tuple<int, int> GetFilledRectangleKey(Point location, Size size)
        {
            var locHash = location.CalculateHashCode();
            var sizeHash = size.CalculateHashCode();

            return Tuple.Create(locHash, sizeHash);
        }

        private Tuple<int, int, int, float> GetBorderKey(Point location, Size size, int borderType, float borderWidth)
        {
            var locHash = location.CalculateHashCode();
            var sizeHash = size.CalculateHashCode();

            return Tuple.Create(locHash, sizeHash, borderType, borderWidth);
        }

        /// <summary>
        /// The key holds the control reference itself beside the location hash.
        /// </summary>
        private static Tuple<Rectangle, int> GetWpfRectangleKey(Rectangle rectangle, Point controlPrintableLocation)
        {
            return Tuple.Create(rectangle, controlPrintableLocation.CalculateHashCode());
        }
    }
}
