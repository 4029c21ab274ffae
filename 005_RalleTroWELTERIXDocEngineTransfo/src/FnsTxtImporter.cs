/*
 * Imports a line-oriented text file into an editable XML representation by walking the meta-info
 * content against a forward iterator over the parsed lines. ProcessImport decodes the stream with
 * the meta-info encoding and reads it through the overridable ReadFromStreamReader. ProcessContent
 * then hands each content item to ProcessSourceNode or ProcessRepeatableGroup, which share one
 * iterator and so consume lines in template order. With partial import on, a line that is not next
 * in the file is searched for further ahead instead of failing the import.
 */
using System;
using System.IO;
using System.Text;

using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo;
using RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo.ObjectModel.Import;
using MC = RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt.MetaInfo.ObjectModel;

namespace RalleTro.WELTERIX.DocEngine.Transformation.FnsTxt
{
	/// <summary>
	/// Импортер данных из ФНС TXT в внутренний формат.
	/// </summary>
	public class FnsTxtImporter
		: TextImporterBase
	{
		protected override string ImportMetaInfoTypeHandle { get { return "fnstxt-import"; } }
		protected override string ThroughImportMetaInfoTypeHandle { get { return "fnstxt-through-import"; } }

		/// <summary>
		/// ProcessImport reads the encoding and the content root from this object, which
		/// LoadMetaInfo fills.
		/// </summary>
		private readonly FnsTxtImportMetaInfo _metaInfo = new FnsTxtImportMetaInfo();

		public FnsTxtImporter(string templateHandle, Stream source, string sourceFileName)
			: base(templateHandle, source, sourceFileName)
		{
		}

		public FnsTxtImporter(string templateHandle, TextImporterOptions options, Stream source, string sourceFileName)
			: base(templateHandle, options, source, sourceFileName)
		{
		}

		protected override void LoadMetaInfo(string templateHandle)
		{
			base.LoadMetaInfo(templateHandle);

			var metaInfoXml = GetMetaInfoXml(templateHandle);
			_metaInfo.Initialize(metaInfoXml);
		}

		protected override XmlRepresentation ImportInternal(string templateHandle, TransformationProtocol protocol, IProcessProgress processProgress)
		{
			try
			{
				Prepare(templateHandle);

				// Progress is set to the template-stage share and the import-stage share is added
				// afterwards; e.g. StepCount 10 with a share of 0.25 gives 2, because the cast
				// drops the fraction.
				processProgress.CompletedSteps = (int)(processProgress.StepCount * GetTemplateStagePart);

				var result = ProcessImport(templateHandle, protocol);

				processProgress.CompletedSteps += (int)(processProgress.StepCount * ImportStagePart);

				return result;

			}
			catch (InvalidInputDataException exception)
			{
				protocol.Errors.Add(new TransformationImportError(exception.Message));
			}
			catch (IncorrectMetaInfoException exception)
			{
				protocol.Errors.Add(new TransformationImportError(exception.Message));
			}
			// Reached only after one of the two caught exceptions, whose message is already in the
			// protocol; any other exception type propagates to the caller.
			return XmlRepresentation.CreateEmpty();
		}

		protected override XmlRepresentation ImportInternal(string templateHandle, TransformationProtocol protocol)
		{
			try
			{
				Prepare(templateHandle);

				return ProcessImport(templateHandle, protocol);

			}
			catch (InvalidInputDataException exception)
			{
				protocol.Errors.Add(new TransformationImportError(exception.Message));
			}
			catch (IncorrectMetaInfoException exception)
			{
				protocol.Errors.Add(new TransformationImportError(exception.Message));
			}
			return XmlRepresentation.CreateEmpty();
		}

		protected override XmlRepresentation ProcessImport(string templateHandle, TransformationProtocol protocol)
		{
			Encoding encoding;

			try
			{
				// An unknown encoding name makes GetEncoding throw ArgumentException, which is
				// rewrapped as IncorrectMetaInfoException so that ImportInternal records it in the
				// protocol.
				encoding = Encoding.GetEncoding(_metaInfo.ObjectModelRoot.Encoding);
			}
			catch (ArgumentException exception)
			{
				throw new IncorrectMetaInfoException(
					string.Format(
						"Неизвестная кодировка {0} в метаинформации для импорта шаблона {1}. Подробности: {2}",
						_metaInfo.ObjectModelRoot.Encoding, templateHandle, exception.Message)
				);
			}

			FnsTxtDocument document;
			// The whole document is loaded before mapping starts; disposing the reader also
			// disposes Source.
			using (TextReader reader = new StreamReader(Source, encoding))
				document = ReadFromStreamReader(reader);

			var iterator = new FnsTxtDocumentIterator(document);

			var target = XmlRepresentation.CreateEmptyEditable(templateHandle);

			var context = new TransformationContext(GetExpressionFactory());
			// Template expressions can read the source file name through this environment
			// variable.
			context.Environment.SetValue("@ИмяВходногоФайла", SourceFileName);

            ProcessContent(context, _metaInfo.ObjectModelRoot.Content, iterator, target, DataPath.RootPath);

			return target;
		}

		/// <summary>
		/// Virtual so a subclass can split the text differently; the default produces one document
		/// line per input line.
		/// </summary>
		protected virtual FnsTxtDocument ReadFromStreamReader(TextReader reader)
		{
			return FnsTxtDocument.Read(reader);
		}

		#region Обработка шаблона

		private void ProcessContent(
			TransformationContext context,
			Content content,
			FnsTxtDocumentIterator source,
			EditableXmlRepresentation target,
			DataPath baseTargetPath)
		{
			if (content == null || content.Items == null)
				return;

			// Items share the iterator and run in order, so the template order has to follow the
			// file order; items of any other type are skipped.
			foreach (var item in content.Items)
			{
				if (item is SourceNode)
				{
					ProcessSourceNode(context, (SourceNode)item, source, target, baseTargetPath);
				}
				else if (item is RepeatableGroup)
				{
					ProcessRepeatableGroup(context, (RepeatableGroup)item, source, target, baseTargetPath);
				}
			}
		}

		private void ProcessSourceNode(
			TransformationContext context,
			SourceNode sourceNode,
			FnsTxtDocumentIterator source,
			EditableXmlRepresentation target,
			DataPath baseTargetPath)
		{
			var nodePattern = sourceNode.Pattern;

			string value = null;
			FnsTxtValueLine currentLine;

			// An optional node only peeks, so the line is consumed only when its key matches the
			// pattern.
			if (sourceNode.Optional)
			{
				currentLine = source.PeekNextValueLine();
				if (currentLine != null)
					value = currentLine.Value;
				// Value may hold the peeked line's value even when its key differs, but each
				// branch below either overwrites it or returns.
				if (currentLine == null || !currentLine.Key.Equals(nodePattern))
				{
					if (ImporterOptions.PartialImport)
					{
						// With findOptional set, a failed search restores the iterator to where it
						// began, so later nodes still see those lines; a successful search leaves
						// it past the found line, skipping every line in between.
						currentLine = FindLine(source, sourceNode.Pattern, true);
						if (currentLine != null)
						{
							value = currentLine.Value;
						}
						else if (!string.IsNullOrEmpty(sourceNode.IfNotFound))
						{
							// The fallback text may contain expressions, which are evaluated
							// against the target built so far.
							string ifNotFoundValue = sourceNode.IfNotFound;
							if (context.ExpressionEvaluationNeeded(ifNotFoundValue))
								ifNotFoundValue = context.EvaluateExpressions(target, ifNotFoundValue, baseTargetPath);
							value = ifNotFoundValue;
						}
						else
						{
							// The optional line is absent and there is no fallback, so nothing is
							// written.
							return;
						}
					}
					else if (!string.IsNullOrEmpty(sourceNode.IfNotFound))
					{
						string ifNotFoundValue = sourceNode.IfNotFound;
						if (context.ExpressionEvaluationNeeded(ifNotFoundValue))
							ifNotFoundValue = context.EvaluateExpressions(target, ifNotFoundValue, baseTargetPath);
						value = ifNotFoundValue;
					}
					else
					{
						return;
					}
				}
				else
				{
					// The key matched, so the peeked line is consumed.
					source.ReadNextValueLine();
				}
				// An ignored node still moves the iterator as above but writes nothing.
				if (sourceNode.Ignore)
					return;
			}
			else
			{
				// A required node always consumes the next value line, even when its key does not
				// match.
				currentLine = source.ReadNextValueLine();
				if (currentLine != null)
					value = currentLine.Value;
				if (currentLine == null)
				{
					throw new InvalidInputDataException(string.Format("Не найдена строка в файле ФНС TXT: {0}", nodePattern));
				}
				// A mismatch throws unless partial import is on; in that case FindLine searches on
				// from after the mismatched line without restoring, so a miss leaves the iterator
				// at the end and throws.
				if (!currentLine.Key.Equals(sourceNode.Pattern))
				{
					if (!ImporterOptions.PartialImport)
					{
						throw new InvalidInputDataException(string.Format("Неизвестная строка в файле ФНС TXT: {0}. Ожидается {1}", currentLine.Key, nodePattern));
					}
					currentLine = FindLine(source, sourceNode.Pattern);
					if (currentLine == null)
					{
						throw new InvalidInputDataException(string.Format("Не найдена строка в файле ФНС TXT: {0}", nodePattern));
					}
					value = currentLine.Value;
				}

				if (sourceNode.Ignore)
					return;
			}

			// Relative target paths are resolved against the current base, which inside a
			// repeatable group is the indexed group path.
			if (value != null && sourceNode.TargetNode != null)
            {
                foreach (MC.Import.SourceNodeTargetNode targetNodeResult in sourceNode.TargetNode)
				{
					string assignedValue = null;
					var targetPath = DataPath.Parse(targetNodeResult.TargetPath);
					if (targetPath.Relative)
						targetPath = baseTargetPath.Combine((RelativeDataPath)targetPath);

					// With no Value, the raw line value is written; if Value holds expressions,
					// the line value is first put into the environment variable they read;
					// otherwise Value is written as a constant.
					if (targetNodeResult.Value == null)
					{
						assignedValue = value;
					}
					else if (context.ExpressionEvaluationNeeded(targetNodeResult.Value))
					{
						context.Environment.SetValue("@Вход", value);
						assignedValue = context.EvaluateExpressions(target, targetNodeResult.Value, baseTargetPath);
					}
					else
					{
						assignedValue = targetNodeResult.Value;
					}

					// A null result leaves the target unchanged.
					if (assignedValue != null)
					{
						target.SetDataValue(targetPath, assignedValue);
					}
				}
			}
		}

		private void ProcessRepeatableGroup(
			TransformationContext context,
			RepeatableGroup repeatableGroup,
			FnsTxtDocumentIterator source,
			EditableXmlRepresentation target,
			DataPath baseTargetPath)
		{
			var targetGroupPath = repeatableGroup.TargetGroup;
			var targetGroup = DataPath.Parse(targetGroupPath);
			if (targetGroup.Relative)
				targetGroup = baseTargetPath.Combine((RelativeDataPath)targetGroup);

			// Zero-based repetition number, used to build the indexed path of each occurrence.
			int index = 0;

			var firstPattern = repeatableGroup.FirstKey.Pattern;
			while (true)
			{
				// Peeking leaves the first line in place, so the group's own source node consumes
				// it.
				var currentLine = source.PeekNextValueLine();
				if (currentLine == null)
				{
					break;
				}

				// E.g. keys A, B, A, B, C with first pattern A map the two groups to indices 0 and
				// 1, and then C ends the loop.
				if (!currentLine.Key.Equals(firstPattern))
				{
					return;
				}

				var currentTargetPath = targetGroup.Combine(DataPath.CreateIndexedPath(index));

				ProcessContent(context, repeatableGroup.Content, source, target, currentTargetPath);

				index++;
			}
		}

		/// <summary>
		/// Reads forward until a line's key equals the pattern; with findOptional the start
		/// position is saved, so a failed search leaves the iterator unmoved, while without it a
		/// failed search leaves the iterator at the end.
		/// </summary>
		private FnsTxtValueLine FindLine(FnsTxtDocumentIterator source, string sourceNodePattern, bool findOptional = false)
		{
			if (findOptional)
				source.KeepLineIndex();
			FnsTxtValueLine currentLine;
			do
			{
				currentLine = source.ReadNextValueLine();
				if (currentLine == null)
				{
					if (findOptional)
						source.RestoreLineIndex();
					return null;
				}
			}
			while (!currentLine.Key.Equals(sourceNodePattern));
			return currentLine;
		}

		#endregion
	}
}
