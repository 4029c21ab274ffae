using System.Windows;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage2.DynamicTable
{
    /// <summary>
    /// Counts enclosing dynamic tables in the WPF logical tree.
    /// </summary>
    internal static class MultiplicityLevelHelper
    {
        // строки динамич таблицы, внутри которых нет дин. таблиц, имеют уровень кратности 1 (им ничего умножать и ходить некуда)
        internal static int GetMultiplicityLevel(DependencyObject dobject)
        {
            int result = 0;

            DependencyObject curentDependencyObject = dobject;

            do
            {
                curentDependencyObject = LogicalTreeHelper.GetParent(curentDependencyObject);

                if (curentDependencyObject == null)
                    break;
                else if (curentDependencyObject is WpfControls.IDynamicTable)
                    result++;

            } while (true);

            // Plus one so a row with no dynamic table above it has level 1; each nesting table
            // adds one.
            return result + 1;
        }
    }
}
