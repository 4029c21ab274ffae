/*
 * Marker interface and class for a line control. Neither adds any members to the printable control
 * base.
 */
using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    public interface IExLine : IExDocEnginePrintableWpfControl { }

    /// <summary>
    /// Control for drawing lines 
    /// </summary>
    [DataContract]
    public class ExLine : ExDocEnginePrintableWpfControl, IExLine { }
}
