/*
 * Contract for building a printable IBinaryImage from a template control, its encoded image string
 * and that element's dynamic location data.
 */
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.PrintableModel;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.PDFControls
{
    internal interface IPdfBinaryImageCreator
    {
        IBinaryImage CreatePrintableElement(IExControl xamlControl, string binaryImageValue, IElementDynamicLocationData dynamicLocationData);       
    }
}
