using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace RalleTro.WELTERIX.DocEngine.Attachments
{
    ///<summary>Extension-методы для EditableXmlRepresentation и XmlRepresentation для работы с присоединенными файлами</summary>
    public static class XmlRepresentationAttachmentExtensions
    {
        ///<summary>Добавить присоединеннный файл</summary>
        ///<param name="representation">this EditableXmlRepresentation</param>
        ///<param name="attachment">присоединенный файл</param>
        ///<param name="path">путь в документе, по которому будет произведена запись</param>
        public static void AddAttachment(this EditableXmlRepresentation representation, Attachment attachment, string path)
        {
            if (path == null)
                throw new ArgumentNullException("path", "Попытка добавить вложение в документ по несуществующему пути");
            // The value is an XML-serialized string array of two items: the file name first, then
            // the content as Base64; GetAttachments reads the same layout back.
            var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof (string[]));
            var sw = new StringWriter();
            xmlSerializer.Serialize(sw, new[] { attachment.FileName, Convert.ToBase64String(attachment.Data) });
            // Writes through SetDataValue without writeNull, so whatever that overload does with
            // the value applies here too.
            representation.SetDataValue(DataPath.Parse(path), sw.ToString());
        }

        /// <summary>
        /// Возвращает вложения документа, записанные по указанному пути документа.
        /// Работает как для EditableXmlRepresentation, так и для XmlRepresentation
        /// </summary>
        public static IEnumerable<Attachment> GetAttachments(this XmlRepresentation representation, string path)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof (string[]));
            // Matches by the path's components, so the relative and the absolute form find the same
            // values; every value stored at that path is returned, one attachment per value.
            var pathComponents = DataPath.Parse(path).PathComponents;
            var pairs = representation.GetAllValues().Where(pair => pair.Key.PathComponents.SequenceEqual(pathComponents));
            foreach (var strXml in pairs.Select(pair => pair.Value))
            {
                // Expects the two-item array written by AddAttachment; a value of another shape
                // fails to deserialize or to index.
                var array = (string[])serializer.Deserialize(new StringReader(strXml));
                // Deserialization is lazy: it runs as the caller enumerates, so errors surface
                // during iteration, not at the call.
                if (array != null)
                    yield return new Attachment
                    {
                        FileName = array.ElementAt(0),
                        Data = Convert.FromBase64String(array.ElementAt(1))
                    };
            }
        }
    }
}
