/*
 * The placement result for one element: a WPF size and point, page-break flags and an error flag;
 * only PageAlreadyAdded can be set.
 */
using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicLocation
{
    public interface IElementDynamicLocationData
    {
        Size DynamicSize { get; }   
        Point DynamicLocation { get; }
        bool CreateAdditionalPage { get; }
        bool PageAlreadyAdded { get; set; }
        bool ApplyDynamicLocation { get; }
        bool Error { get; }
    }
}
