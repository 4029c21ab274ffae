/*
 * Maps template property names to values read from the metadata XML. After each parse the
 * dictionary is rebuilt from the object tree. SetProperty then updates the dictionary and the tree
 * together, so the two stay in agreement.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using RalleTro.WELTERIX.DocEngine.TemplateProperties.MetaInfo.ObjectModel;

namespace RalleTro.WELTERIX.DocEngine.TemplateProperties.MetaInfo
{
    public class TemplatePropertiesMetaInfo : ObjectModelDocumentMetaInfoBase<TemplatePropertiesDefinition>
    {
        private readonly Dictionary<string,string> _propertyDictionary = new Dictionary<string, string>();

        protected override void OnParseMetaInfoXmlCompleted()
        {
            _propertyDictionary.Clear();

            if (ObjectModelRoot.Property != null)
            {
                foreach (TemplatePropertiesDefinitionProperty property in ObjectModelRoot.Property)
                {
                    // A repeated name stops the parse with IncorrectMetaInfoException. Since the
                    // dictionary was cleared first, it keeps only the names that came before the
                    // duplicate, and Initialized stays false.
                    if (_propertyDictionary.ContainsKey(property.Name))
                    {
                        throw new IncorrectMetaInfoException(string.Format("Ключ {0} встречается более 1 раза", property.Name));
                    }
                    _propertyDictionary.Add(property.Name, property.Value);
                }
            }
        }

        /// <summary>
        /// A stored empty value is treated like an unknown name: both return null.
        /// </summary>
        public string GetProperty(string name)
        {
            string value;
            if (_propertyDictionary.TryGetValue(name, out value)) 
            {
                if (string.IsNullOrEmpty(value))
                {
                    return null;
                }
                return value;
            }

            return null;
        }

        /// <summary>
        /// For a known name, it updates the first tree entry with that name and the dictionary. For
        /// a new name, it appends an entry by copying the array into a list and back, starting from
        /// an empty array if the property array was null.
        /// </summary>
        public void SetProperty(string name, string value)
        {
            string checkValue;
            if (_propertyDictionary.TryGetValue(name, out checkValue))
            {
                foreach (var prop in ObjectModelRoot.Property)
                {
                    if (prop.Name == name)
                    {
                        prop.Value = value;
                        _propertyDictionary[name] = value;
                        break;
                    }
                }
            }
            else
            {
                _propertyDictionary.Add(name, value);
                var propertylist = new List<TemplatePropertiesDefinitionProperty>(ObjectModelRoot.Property ?? new TemplatePropertiesDefinitionProperty[0]);
                propertylist.Add(new TemplatePropertiesDefinitionProperty() { Name = name, Value = value });
                ObjectModelRoot.Property = propertylist.ToArray();
            }
        }
    }
}
