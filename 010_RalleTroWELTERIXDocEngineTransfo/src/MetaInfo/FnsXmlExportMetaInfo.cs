using RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo.ObjectModel.Export;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsXml.MetaInfo
{
    /// <summary>
    /// Обеспечивает доступ к метаинформации об экспорте документов в ФНС XML.
    /// </summary>
    public class FnsXmlExportMetaInfo : ObjectModelDocumentMetaInfoBase<DocumentTransformation>
    {
    }
}
