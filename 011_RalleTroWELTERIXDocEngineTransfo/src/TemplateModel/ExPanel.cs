using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Interface for base class to position multiple child elements in a single structure
    /// </summary>
    public interface IExPanel : IExFrameworkElement { }

    /// <summary>
    /// Base class to position multiple child elements in a single structure
    /// </summary>
    [DataContract]
    public class ExPanel : ExFrameworkElement, IExPanel { }
}
