using RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo.ObjectModel.Import;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo
{
    /// <summary>
    /// Обеспечивает доступ к метаинформации об импорте документов из ФНС XML.
    /// </summary>
    public class FnsXmlImportMetaInfo : ObjectModelDocumentMetaInfoBase<DocumentTransformation>
    {
    }
}
