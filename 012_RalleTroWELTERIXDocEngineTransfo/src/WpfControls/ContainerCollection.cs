/*
 * An observable list of Container elements with no behavior beyond ObservableCollection's change
 * notifications.
 */
using System.Collections.ObjectModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    public class ContainerCollection : ObservableCollection<Container>
    {
        public ContainerCollection()
            : base()
        {

        }
    }
}
