/*
 * Exception that both TemplatePage serializers throw around a SerializationException, and that
 * TemplatePageConversionProcessor catches to register the error and stop reading pages.
 */
using System;
using System.Runtime.Serialization;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.Stage1
{
	[Serializable]
	internal class TemplateReadException : Exception
	{
		public TemplateReadException()
		{
		}

		public TemplateReadException(string message) : base(message)
		{
		}

		public TemplateReadException(string message, Exception inner) : base(message, inner)
		{
		}

		protected TemplateReadException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
