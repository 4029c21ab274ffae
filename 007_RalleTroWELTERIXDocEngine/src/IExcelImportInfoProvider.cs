/*
 * Supplies a maximum row count and a flag telling whether import cannot run.
 */
namespace RalleTro.WELTERIX.DocEngine
{
    public interface IExcelImportInfoProvider
    {
        int GetMaxNumberOfRows();
        bool IsImportImpossible();
    }
}
