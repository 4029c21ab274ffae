using System.Windows.Controls;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
    /// <summary>
    /// Стандартный интерфейс wpf control'a.
    /// </summary>
    public interface IDocEnginePrintableWpfControl
    {
        /// <summary>
        /// Управляет экспортом определённого control в модель.
        /// </summary>
        bool ExportToPrintableModel
        {
            // Read by the export to decide whether this control enters the model.
            get;
        }

        /// <summary>
        /// Управляет выводом данных контрола на 2-х и последующих страницах.
        /// </summary>
        bool RepeatOnAdditionalPages
        {
            get;
        }

        /// <summary>
        /// Признак уже обработанного элемента: чтобы данные не попали на несколько страниц.
        /// </summary>
        bool ElementAlreadyProcessed
        {
            // Write-only. The export sets it once the element is placed, so its data is not placed
            // on a later page again.
            set;
        }
    }
}
