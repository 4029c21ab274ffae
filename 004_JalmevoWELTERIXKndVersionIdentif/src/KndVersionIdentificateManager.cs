/*
 * Identifies the kind of a form file by comparing its content with definitions read from
 * identificate.xml beside the assembly. A shared instance loads every document element into a
 * DocumentDefinition the first time definitions are needed. GetDocumentStructure wraps the bytes
 * either as XPath-queryable XML or as a key/value text structure. It then attaches the first
 * definition whose VersForm and KND params match. Callers read named parameters through
 * GetParamValue, which needs that definition to be attached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;

namespace Jalmevo.WELTERIX.KndVersionIdentification
{
	public class KndVersionIdentificateManager
	{
		/// <summary>
		/// Created once behind a double-checked lock. The constructor is protected, so subclasses
		/// can exist and override GetIdentificateDescriptor.
		/// </summary>
		private static KndVersionIdentificateManager _instance;
		private static readonly object LockIt = new object();

		private List<DocumentDefinition> _definitions;
		private List<DocumentDefinition> Definitions
		{
			get
			{
				// Filled on first use and kept, so the configuration file is not reread
				// afterwards. Errors opening or parsing it surface from whichever call first
				// touches Definitions.
				if (_definitions == null)
				{
					var definitions = new List<DocumentDefinition>();
					var nodes = GetIdentificateDescriptor().SelectNodes("./documents/document");
					foreach (XmlNode node in nodes)
					{
						definitions.Add(DocumentDefinition.BuildDocumentDefinition(node));
					}
					_definitions = definitions;
				}
				return _definitions;
			}
		}

		private string ConfigFilePath
		{
			get
			{
				string codeBase = Assembly.GetExecutingAssembly().CodeBase;
				// EscapeUriString leaves '#' as it is, so it is replaced with %23. Otherwise Uri
				// reads the rest of the path as a fragment and LocalPath is cut short.
				var uri = new Uri(Uri.EscapeUriString(codeBase).Replace("#", Uri.HexEscape('#')));
				return Path.Combine(Path.GetDirectoryName(uri.LocalPath), "identificate.xml");
			}
		}

		protected virtual XmlDocument GetIdentificateDescriptor()
		{
			XmlDocument doc = new XmlDocument();
			using (FileStream fs = new FileStream(ConfigFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
			using (StreamReader reader = new StreamReader(fs))
			{
				doc.Load(reader);
			}
			return doc;
		}

		protected KndVersionIdentificateManager() { }

		public static KndVersionIdentificateManager Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (LockIt)
					{
						if (_instance == null)
						{
							_instance = new KndVersionIdentificateManager();
						}
					}
				}
				return _instance;
			}
		}

		public DocumentStructure GetDocumentStructure(byte[] fileBody, bool isXml)
		{
			return GetDocumentStructure(fileBody, isXml, null);
		}

		public DocumentStructure GetDocumentStructure(byte[] fileBody, bool isXml, bool? isFormated)
		{
			DocumentStructure documentStructure;

			if (isXml)
			{
				documentStructure = new XmlDocumentStructure(fileBody);
			}
			else
			{
				documentStructure = new TxtDocumentStructure(fileBody);
			}

			// Definitions are checked in file order and the first match wins. With none,
			// Definition stays null and GetParamValue throws.
			foreach (var definition in Definitions.Where(definition => definition.IsDocumentMatches(documentStructure, isFormated)))
			{
				documentStructure.Definition = definition;
				break;
			}

			return documentStructure;
		}

		/// <summary>
		/// IsDocumentMatches requires every definition to declare both params and the document to
		/// contain both.
		/// </summary>
		private static readonly string[] FieldsToMatch = new[] { "VersForm", "KND" };

		public abstract class DocumentStructure
		{
			public DocumentDefinition Definition { get; set; }

			public abstract string GetFieldValue(string path);

			public string GetParamValue(string paramName)
			{
				if (Definition == null)
					throw new Exception("Отсутствует описатель этого типа файла");
				return Definition.GetDocumentParameter(this, paramName);
			}

		}
		public class XmlDocumentStructure : DocumentStructure
		{
			private readonly XPathNavigator _document;

			public XmlDocumentStructure(byte[] fileBody)
			{
				using (MemoryStream st = new MemoryStream(fileBody))
				using (StreamReader reader = new StreamReader(st, Encoding.GetEncoding(1251)))
				{
					string str = reader.ReadToEnd();
					// Only the first default xmlns declaration is removed, so unprefixed XPath
					// paths from the definitions can reach elements that would otherwise sit in a
					// namespace. The bytes are always decoded as code page 1251 here, whatever the
					// declaration says.
					Regex regexXmlns = new Regex(@"\s+xmlns=""\S+""", RegexOptions.Singleline);
					Match mXmlns = regexXmlns.Match(str);
					if (mXmlns.Success)
					{
						str = str.Remove(mXmlns.Index, mXmlns.Length);
					}
					var xmlDoc = new XmlDocument();
					// With a null resolver, LoadXml does not fetch external DTDs or entities.
					xmlDoc.XmlResolver = null;
					xmlDoc.LoadXml(str);
					_document = xmlDoc.CreateNavigator();
				}
			}

			public override string GetFieldValue(string path)
			{
				// An expression that yields a string, such as string(...), returns at once.
				// Otherwise the first selected node is used: elements give their inner markup,
				// attributes give their value, and no match gives null.
				var value = _document.Evaluate(path);
				if (value is string)
				{
					return value as string;
				}
				var node = _document.SelectSingleNode(path);
				if (node == null || !node.IsNode)
				{
					return null;
				}
				if (node.NodeType != XPathNodeType.Attribute)
				{
					return node.InnerXml;
				}
				return node.Value;
			}
		}

		public class TxtDocumentStructure : DocumentStructure
		{
			private readonly Dictionary<string, string> values = new Dictionary<string, string>();

			/// <summary>
			/// A line like 'КНД:1151001' becomes key 'КНД' with value '1151001'. Text after a
			/// second colon is dropped, and the first occurrence of a key wins.
			/// </summary>
			private static readonly Regex FnsTxtRegEx = new Regex(@"[А-я]+\:[^\:]*");
			private static readonly Regex CsvRegEx = new Regex(@"([А-я]+=\""[^\""]*\"",)*[А-я]+=\""[^\""]*\""");

			public TxtDocumentStructure(byte[] fileBody)
			{
				using (MemoryStream st = new MemoryStream(fileBody))
				using (TextReader reader = new StreamReader(st, Encoding.GetEncoding(866)))
				using (StringReader sr = new StringReader(reader.ReadToEnd()))
				{
					string line;
					while ((line = sr.ReadLine()) != null)
					{
						if (FnsTxtRegEx.IsMatch(line))
						{
							var strings = line.Split(new[] {':'});
							if (!values.ContainsKey(strings[0]))
							{
								values.Add(strings[0], strings[1]);
							}
						}
						else if (CsvRegEx.IsMatch(line))
						{
							// The line was decoded as code page 866. Turning it back into 866
							// bytes and decoding those as 1251 reads this line as 1251 text
							// instead. Then Ключ="1",Тип="2" splits on ',' and then on '=', and
							// the quotes are trimmed from each value.
							var tmp = Encoding.GetEncoding(1251).GetString(Encoding.GetEncoding(866).GetBytes(line)).Split(',');
							foreach (var s in tmp)
							{
								if (s.Contains('='))
								{
									var strings = s.Split('=');
									if (!values.ContainsKey(strings[0]))
									{
										values.Add(strings[0], strings[1].Trim(new[] { '"' }));
									}
								}
							}
						}
					}
				}
			}

			public override string GetFieldValue(string path)
			{
				// For text files, a definition's path is the exact key taken from the line.
				if (values.ContainsKey(path))
				{
					return values[path];
				}
				return null;
			}
		}

		public class DocumentDefinition
		{
			private bool _isXml;
			private bool _isFnsFormat;
			private struct FieldDefinition
			{
				public string Path { get; set; }
				public string DesiredValue { get; set; }
				public string Value { get; set; }
			}
			private readonly Dictionary<string, DocumentDefinition.FieldDefinition> _fields;

			/// <summary>
			/// A definition is text-type and standard format until BuildDocumentDefinition sees
			/// type="xml" or custom="true".
			/// </summary>
			private DocumentDefinition() {
				_isXml = false;
				_isFnsFormat = true;
				_fields = new Dictionary<string, DocumentDefinition.FieldDefinition>();
			}

			public static DocumentDefinition BuildDocumentDefinition(XmlNode node)
			{
				DocumentDefinition def = new DocumentDefinition();
				if (node.Attributes["type"] != null && node.Attributes["type"].Value == "xml")
				{
					def._isXml = true;
				}
				if (node.Attributes["custom"] != null && node.Attributes["custom"].Value == "true")
				{
					def._isFnsFormat = false;
				}
				// Each param becomes an entry keyed by its name, and a param without a name is
				// keyed by the empty string. A repeated name makes Add throw, which fails the
				// whole Definitions load.
				foreach (XmlNode fieldNode in node.SelectNodes("./param"))
				{
					FieldDefinition fieldDef = new FieldDefinition();
					string paramName = string.Empty;
					if (fieldNode.Attributes["name"] != null)
					{
						paramName = fieldNode.Attributes["name"].Value;
					}
					if (fieldNode.Attributes["path"] != null)
					{
						fieldDef.Path = fieldNode.Attributes["path"].Value;
					}
					if (fieldNode.Attributes["desiredvalue"] != null)
					{
						fieldDef.DesiredValue = fieldNode.Attributes["desiredvalue"].Value;
					}
					fieldDef.Value = fieldNode.Attributes["value"] != null ? fieldNode.Attributes["value"].Value : null;
					def._fields.Add(paramName, fieldDef);
				}
				return def;
			}

			public bool IsDocumentMatches(DocumentStructure document, bool? isFormated)
			{
				if (document.GetType() == typeof(TxtDocumentStructure) && _isXml)
				{
					return false;
				}
				if (document.GetType() == typeof(XmlDocumentStructure) && !_isXml)
				{
					return false;
				}
				// Null skips the format check. True accepts only non-custom definitions, and false
				// accepts only custom ones.
				if (isFormated != null)
				{
					if (isFormated != _isFnsFormat)
					{
						return false;
					}
				}
				// VersForm and KND must each be declared and found in the document. When
				// desiredvalue is set, the found text must equal it exactly, by ordinal,
				// case-sensitive comparison.
				foreach (string field in FieldsToMatch)
				{
					if (!_fields.ContainsKey(field))
					{
						return false;
					}
					var fieldDef = _fields[field];
					if (document.GetFieldValue(fieldDef.Path) == null)
					{
						return false;
					}
					if (!string.IsNullOrEmpty(fieldDef.DesiredValue) && !string.Equals(document.GetFieldValue(fieldDef.Path), fieldDef.DesiredValue))
					{
						return false;
					}
				}
				return true;
			}

			/// <summary>
			/// A missing param and a value not found in the document both give an empty string.
			/// When the param has a value attribute, that fixed text replaces any found value, so
			/// the field's presence alone yields a constant.
			/// </summary>
			public string GetDocumentParameter(DocumentStructure document, string fieldName)
			{
				if (!_fields.ContainsKey(fieldName))
				{
					return string.Empty;
				}
				var fieldDef = _fields[fieldName];
				var value = document.GetFieldValue(fieldDef.Path);
				if (value == null)
				{
					return string.Empty;
				}
				if (!string.IsNullOrEmpty(fieldDef.Value))
				{
					return fieldDef.Value;
				}
				return value;
			}
		}
	}
}
