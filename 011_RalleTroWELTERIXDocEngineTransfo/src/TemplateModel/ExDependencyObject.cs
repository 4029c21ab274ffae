/*
 * Root of the template model: a constructed instance starts with an empty, non-null Name.
 * GetLogicalChildren returns an ExFrameworkElement's Children, and for any other object it returns
 * an empty sequence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    [DataContract]
    public class ExDependencyObject : IExDependencyObject
    {
        public ExDependencyObject()
        {
            Name = string.Empty;
        }

        [DataMember]
        public string Name { get; set; }

        public virtual IEnumerable<IExDependencyObject> GetLogicalChildren()
        {
            var element = this as ExFrameworkElement;
            if (element != null)
            {
                return element.Children;
            }

            return Enumerable.Empty<ExDependencyObject>();
        }
    }
}
