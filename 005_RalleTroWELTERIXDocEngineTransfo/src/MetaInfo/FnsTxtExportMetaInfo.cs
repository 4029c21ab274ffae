using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo.ObjectModel.Export;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo
{
    /// <summary>
    /// Обеспечивает доступ к метаинформации об экспорте документов в ФНС TXT.
    /// </summary>
    public class FnsTxtExportMetaInfo : ObjectModelDocumentMetaInfoBase<DocumentTransformation>
    {
    }
}
