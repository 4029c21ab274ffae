using System.Collections.Generic;
using System.IO;
using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;
using RalleTro.WELTERIX.DocEngine;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF
{
	/// <summary>
	/// Inputs for one PDF export. No member is checked on assignment, so any of them may still be
	/// null when read.
	/// </summary>
	public class PdfExportParameters
	{
		/// <summary>
		/// Получает и задает контейнер печатных страниц.
		/// </summary>
		public IList<XmlRepresentation> Source
		{
			get;
			set;
		}
		
		/// <summary>
		/// Получает и задает целевой поток данных, предназначенный для сохранения полученного PDF документа.
		/// </summary>
		public Stream TargetStream
		{
			get;
			set;
		}
		
		/// <summary>
		/// Получает и задает протокол, содержащий информацию об ошибках, зарегистрированных в процессе трансформации в документ PDF.
		/// </summary>
		public TransformationProtocol Protocol
		{
			get;
			set;
		}

		/// <summary>
		/// Контекст выполнения трансформации.
		/// </summary>
		public IProcessProgress ProcessProgress { get; set; }
	}
}
