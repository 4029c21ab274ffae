using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo.ObjectModel.Import;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo
{
    /// <summary>
    /// Обеспечивает доступ к метаинформации об импорте документов в ФНС TXT.
    /// </summary>
    public class FnsTxtImportMetaInfo : ObjectModelDocumentMetaInfoBase<DocumentTransformation>
    {
        /// <summary>
        /// Nothing is done after the metainformation XML is parsed.
        /// </summary>
        protected override void OnParseMetaInfoXmlCompleted()
        {
        }
    }
}
