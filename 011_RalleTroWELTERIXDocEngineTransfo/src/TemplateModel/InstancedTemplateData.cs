/*
 * Keeps per-instance values computed for template elements without changing the shared model
 * objects. Values live in one dictionary keyed by element reference plus value type, so an element
 * holds at most one value of each type. Assign and GetAssigned expose this store, and the name
 * accessors use its string slot. A separate set records elements already output, which
 * ShouldRepeatOnAdditionalPages uses to decide whether an element appears again on later pages.
 */
using System;
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.TemplateModel
{
    /// <summary>
    /// Класс данных для экземпляра шаблона.
    /// 
    /// В нем хранятся расчетные значения для контролей, 
    /// т.к. существует множество контролей, которые могут замещать исходную модель.
    /// 
    /// </summary>
    internal class InstancedTemplateData
    {
        private readonly IDictionary<ExDependencyObjectKey, ExDependencyObjectValue> _templateData;
        private readonly ISet<IExDependencyObject> _processed; 

        public InstancedTemplateData()
        {
            _templateData = new Dictionary<ExDependencyObjectKey, ExDependencyObjectValue>();
            _processed = new HashSet<IExDependencyObject>();
        }

        /// <summary>
        /// Returns the value in this element's string slot, or the element's own Name when nothing
        /// or null was stored there.
        /// </summary>
        public string GetElementName(IExDependencyObject element)
        {
            var res = GetElementValue<string>(element);
            if (res != null)
            {
                return res;
            }
            return element.Name;
        }
        /// <summary>
        /// Uses the same string slot as Assign&lt;string&gt;, so either call overwrites the other's
        /// value.
        /// </summary>
        public void SetElementName(IExDependencyObject element, string value)
        {
            SetElementValue<string>(element, value);
        }

        /// <summary>
        /// Returns default(TProperty) when nothing was assigned, e.g. 0 for int or null for a
        /// reference type, so a stored default cannot be told apart from a missing value.
        /// </summary>
        public TProperty GetAssigned<TProperty>(IExDependencyObject element)
        {
            return GetElementValue<TProperty>(element);
        }

        public void Assign<TProperty>(IExDependencyObject element, TProperty property)
        {
            SetElementValue(element, property);
        }

        /// <summary>
        /// Set membership uses the element's own Equals and GetHashCode, whereas the value store
        /// matches elements by reference.
        /// </summary>
        public void MarkAsProcessed(IExDependencyObject element)
        {
            _processed.Add(element);
        }

        /// <summary>
        /// Throws ArgumentException unless the element is an IDocEngineUIElement. Otherwise it
        /// returns true when the element's Repeat is set or when the element has not yet been
        /// marked processed, which is the case on the element's first page.
        /// </summary>
        public bool ShouldRepeatOnAdditionalPages(IExDependencyObject element)
        {
            var uiElement = element as IDocEngineUIElement;
            if (!(element is IDocEngineUIElement))
            {
                throw new ArgumentException(string.Format("Ошибка в коде. Ожидается {0}, но передан {1}", typeof(IDocEngineUIElement), element.GetType()));
            }
            if (uiElement.Repeat)
            {
                return true;
            }
            // если контрол не создавался ранее, то показываем (текущая страница первая)
            return !_processed.Contains(element);
        }

        #region Type-safe work with element property

        /// <summary>
        /// A missing key yields default(TValue); because the key includes typeof(TValue), a stored
        /// value always unboxes to the requested type.
        /// </summary>
        private TValue GetElementValue<TValue>(IExDependencyObject element)
        {
            ExDependencyObjectValue value;
            if (!_templateData.TryGetValue(ExDependencyObjectKey.Create<TValue>(element), out value))
            {
                return default(TValue);
            }
            return (TValue)value.Value;
        }
        /// <summary>
        /// The first write adds a new key; later writes update the existing holder in place, so
        /// reads see the latest value.
        /// </summary>
        private void SetElementValue<TValue>(IExDependencyObject element, TValue value)
        {
            ExDependencyObjectValue val;
            if (!_templateData.TryGetValue(ExDependencyObjectKey.Create<TValue>(element), out val))
            {
                _templateData.Add(ExDependencyObjectKey.Create<TValue>(element), ExDependencyObjectValue.Create(value));
            }
            else
            {
                val.Value = value;
            }
        }

        /// <summary>
        /// Dictionary key that pairs an element reference with a value type, so one element can
        /// hold, for example, a string and a double side by side.
        /// </summary>
        private class ExDependencyObjectKey
        {
            private IExDependencyObject ExDependencyObject { get; set; }
            private Type ValueType { get; set; }

            private ExDependencyObjectKey(IExDependencyObject obj, Type valueType)
            {
                ExDependencyObject = obj;
                ValueType = valueType;
            }

            public static ExDependencyObjectKey Create<TValue>(IExDependencyObject obj)
            {
                return new ExDependencyObjectKey(obj, typeof(TValue));
            }

            public override bool Equals(object obj)
            {
                var o = obj as ExDependencyObjectKey;
                if (o == null)
                {
                    return false;
                }
                // Elements match by reference, so two distinct elements that compare equal still
                // keep separate values.
                return ReferenceEquals(ExDependencyObject, o.ExDependencyObject) && ValueType == o.ValueType;
            }

            public override int GetHashCode()
            {
                // Multiplies the type's hash by 397 before XOR-ing in the element's hash. Equal
                // keys share the same element reference and type, so their hashes agree.
                return ValueType.GetHashCode() * 397 ^ ExDependencyObject.GetHashCode();
            }
        }

        /// <summary>
        /// Mutable holder, so SetElementValue can replace a value without removing and re-adding
        /// the key.
        /// </summary>
        private class ExDependencyObjectValue
        {
            private ExDependencyObjectValue(object value)
            {
                Value = value;
            }

            public object Value { get; set; }

            public static ExDependencyObjectValue Create(object value)
            {
                return new ExDependencyObjectValue(value);
            }
        }

        #endregion
    }
}
