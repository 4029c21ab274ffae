/*
 * Holds a metadata XML text and drives its parsing. Either Initialize overload stores the XML,
 * then calls the subclass's ParseMetaInfoXml, and only after that returns sets the initialized
 * flag. A parse that throws therefore leaves Initialized false while the XML stays stored.
 * Uninitialize clears both and then lets subclasses drop their parsed state through
 * OnUninitialize.
 */
using System;
using System.IO;
using System.Xml;

namespace RalleTro.WELTERIX.DocEngine
{
    public abstract class DocumentMetaInfoBase : IDocumentMetaInfo
    {
        private string _xml;
        private bool _initialized;

        protected abstract void ParseMetaInfoXml();

        protected string Xml
        {
            get { return _xml; }
        }

        protected TextReader CreateTextReader() 
        { 
            return new StringReader(_xml); 
        }

        public void Initialize(string xml)
        {
            // An empty string is rejected with ArgumentNullException as well, not only null.
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("xml");
            }
            _xml = xml;
            ParseMetaInfoXml();
            _initialized = true;
        }

        public void Initialize(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
            {
                throw new ArgumentNullException("xmlDocument");
            }
            _xml = xmlDocument.OuterXml;
            ParseMetaInfoXml();
            _initialized = true;
        }

        public void Uninitialize()
        {
            _xml = null;
            _initialized = false;
            OnUninitialize();
        }

        public bool Initialized
        {
            get { return _initialized; }
        }

        protected virtual void OnUninitialize()
        { }
    }
}
