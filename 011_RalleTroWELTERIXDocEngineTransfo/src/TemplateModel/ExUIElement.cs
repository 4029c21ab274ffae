using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Interface for class that maps a WPF visual element that is visible to the system and extends the XAML presentation and event handling system
    /// </summary>
    public interface IExUIElement : IExDependencyObject { }

    /// <summary>
    /// Base class that maps a WPF visual element that is visible to the system and extends the XAML presentation and event handling system
    /// </summary>
    [DataContract]
    public class ExUIElement : ExDependencyObject, IExUIElement { }
}
