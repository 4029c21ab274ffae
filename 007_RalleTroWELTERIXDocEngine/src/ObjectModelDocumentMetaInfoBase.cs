/*
 * Turns the stored metadata XML into an object tree of type TObjectModelRoot with XmlSerializer,
 * then calls OnParseMetaInfoXmlCompleted so subclasses can build lookups from it. ObjectModelRoot
 * holds its default value until Initialize has run.
 */
using System.Xml.Serialization;

namespace RalleTro.WELTERIX.DocEngine
{
    public abstract class ObjectModelDocumentMetaInfoBase<TObjectModelRoot> : DocumentMetaInfoBase
    {
        private TObjectModelRoot _objectModelRoot;

        public TObjectModelRoot ObjectModelRoot
        {
            get { return _objectModelRoot; }
        }

        protected override void ParseMetaInfoXml()
        {
            var textReader = CreateTextReader();
            var xmlSerializer = new XmlSerializer(typeof(TObjectModelRoot));
            _objectModelRoot = (TObjectModelRoot)xmlSerializer.Deserialize(textReader);
            OnParseMetaInfoXmlCompleted();
        }

        protected virtual void OnParseMetaInfoXmlCompleted()
        { }
    }
}
