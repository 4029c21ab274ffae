using System.Collections.Generic;
using System.Runtime.Serialization;
using RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateAbstraction;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Interface for all graphical objects including layout elements, user interface (UI) items, and content elements, 
    /// as well as the single and multi-page paginated documents that are produced by the PDF Generator engine interpretation.
    /// </summary>
    public interface IExFrameworkElement : IExUIElement
    {
        IList<IExDependencyObject> Children { get; }
    }

    /// <summary>
    /// Base class for graphical objects including layout elements, user interface items, and content elements
    /// </summary>
    [DataContract]
    public class ExFrameworkElement : ExUIElement, IExFrameworkElement
    {
        [DataMember]
        public IList<IExDependencyObject> Children
        {
            // DataContractSerializer does not run field initializers, so _children can be null
            // after deserialization and is created here on first read. Callers get a read-only
            // wrapper, so Add on it throws.
            get { return (_children ?? (_children = new List<IExDependencyObject>())).AsReadOnly(); }
            // Used by the serializer. It copies the incoming items into a new list, and a null
            // value throws from the List constructor.
            private set { _children = new List<IExDependencyObject>(value); }
        }
        private List<IExDependencyObject> _children = new List<IExDependencyObject>();
        /// <summary>
        /// The only way to add children, since Children rejects changes.
        /// </summary>
        public void AddChild(IExDependencyObject dependencyObject)
        {
            _children.Add(dependencyObject);
        }
    }
}
