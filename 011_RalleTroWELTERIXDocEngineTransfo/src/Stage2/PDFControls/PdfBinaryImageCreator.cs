/*
 * Builds a BinaryImage printable element. Its geometry comes from the shared PdfImageCreator
 * logic, and then the given string is stored as its Value.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    internal class PdfBinaryImageCreator : PdfImageCreator<BinaryImage>, IPdfBinaryImageCreator
    {
        public IBinaryImage CreatePrintableElement(IExControl xamlControl, string binaryImageValue, IElementDynamicLocationData dynamicLocationData)
        {
            var element = CreatePrintableElement(xamlControl, dynamicLocationData);
            // The string is assigned unchanged after the geometry is set.
            element.Value = binaryImageValue;
            return element;
        }
    }
}
