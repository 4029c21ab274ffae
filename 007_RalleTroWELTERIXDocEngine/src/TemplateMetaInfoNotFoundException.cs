/*
 * Reports missing meta-information in a template. It keeps the template id and meta-info name as
 * properties and builds the Russian message "meta-information {1} not found in template {0}".
 */
using System;
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine
{
    [Serializable]
    public class TemplateMetaInfoNotFoundException : TemplateException
    {
        public string TemplateId { get; private set; }
		public string MetaInfo { get; private set; }
		public TemplateMetaInfoNotFoundException(
            string templateId,
            string metaInfo,
            Exception inner) : base(string.Format("В шаблоне {0} не обнаружена мета-информация {1}.", templateId, metaInfo), inner) 
        {
	        TemplateId = templateId;
	        MetaInfo = metaInfo;          
        }

    	/// <summary>
    	/// Restores only base state; TemplateId and MetaInfo are not written to SerializationInfo,
    	/// so they are null after deserialization.
    	/// </summary>
    	protected TemplateMetaInfoNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
    	{}
    }
}
