/*
 * FileImporterBase runs this on the editable result after applying additional values.
 */
namespace RalleTro.WELTERIX.DocEngine.Transformation
{
    public interface ICustomCalculation
    {
        void Calculate(EditableXmlRepresentation representation);
    }
}
