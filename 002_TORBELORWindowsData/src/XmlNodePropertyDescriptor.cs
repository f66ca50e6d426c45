/*
 * Describes one attribute or child node of an XmlNode as a bindable property named after that
 * node, reading and writing through whatever node is passed in. The constructor fixes the property
 * type: a node with several children or a single element child becomes IEnumerable, otherwise the
 * schema datatype's value type, else string. GetValue finds the matching attribute or first
 * same-named child and parses its text with XmlConvert. SetValue writes text back, validates it
 * against the document's schemas if there are any, and restores the old text when anything throws.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;

namespace TORBELOR.Windows.Data {
    class XmlNodePropertyDescriptor : PropertyDescriptor {
        string displayName;
        bool nodeIsAttribute;
        bool nodeIsReadOnly;
        IXmlSchemaInfo schema;
        Type type;
        /// <summary>
        /// The property name is the qualified name and is used for every lookup, while the display
        /// name drops any prefix; for example, x:price gives Name x:price and DisplayName price.
        /// </summary>
        public XmlNodePropertyDescriptor(XmlNode node) : base(node.Name, null) {
            nodeIsAttribute = node is XmlAttribute;
            nodeIsReadOnly = node.IsReadOnly;
            schema = node.SchemaInfo;
            displayName = node.LocalName;
            if(node.HasChildNodes) {
                // For example, <address><city/></address> becomes IEnumerable, while
                // <price>5</price>, whose only child is text, goes on to the schema lookup.
                if((node.ChildNodes.Count > 1) || ((node.ChildNodes.Count == 1) && (node.FirstChild is XmlElement))) {
                    type = typeof(System.Collections.IEnumerable);
                    return;
                }
            }
            // The member type is tried before the schema type; if neither has a datatype, the type
            // stays string.
            if(schema != null) {
                if((schema.MemberType != null) && (schema.MemberType.Datatype != null)) {
                    type = schema.MemberType.Datatype.ValueType;
                }
                if((type == null) && (schema.SchemaType != null) && (schema.SchemaType.Datatype != null)) {
                    type = schema.SchemaType.Datatype.ValueType;
                }
            }
            if(type == null) {
                type = typeof(string);
            }
        }

        public override Type ComponentType {
            get {
                return typeof(XmlNode);
            }
        }

        public override string DisplayName {
            get {
                return displayName;
            }
        }

        public override bool IsReadOnly {
            get {
                return nodeIsReadOnly;
            }
        }

        public override Type PropertyType {
            get {
                return type;
            }
        }
        public IXmlSchemaInfo SchemaInfo {
            get {
                return schema;
            }
        }
        public override bool CanResetValue(object component) {
            return false;
        }

        public override object GetValue(object component) {
            XmlNode domNode = component as XmlNode;
            if(domNode == null) {
                throw new ArgumentException("component must be an XMLNode");
            }

            string value = null;

            if(nodeIsAttribute) {
                // Looks up the attribute on the passed node by qualified name; a missing attribute
                // gives null.
                XmlNode node2 = domNode.Attributes.GetNamedItem(this.Name);
                if(node2 == null) {
                    return null;
                }
                value = node2.InnerText;
            } else {
                // Only the first child with a matching name is used. For IEnumerable-typed
                // properties, that child's node list is returned unconverted.
                for(XmlNode node2 = domNode.FirstChild; node2 != null; node2 = node2.NextSibling) {
                    if(node2.Name == this.Name) {
                        if(type == typeof(System.Collections.IEnumerable)) {
                            return node2.ChildNodes;
                        }
                        value = node2.InnerText;
                        break;
                    }
                }
            }


            // Typed properties parse the text. A null conversion result falls back to the raw
            // string, but parse errors propagate; for example, an int property with text abc
            // throws FormatException.
            if(type != typeof(string) && value != null) {
                object convertedValue = GetValueFromString(value);
                if(convertedValue != null) {
                    return convertedValue;
                }
            }

            return value;
        }

        /// <summary>
        /// Nothing to reset, which matches CanResetValue returning false.
        /// </summary>
        public override void ResetValue(object component) {
        }

        public override bool ShouldSerializeValue(object component) {
            return false;
        }

        public override void SetValue(object component, object value) {
            XmlNode domNode = component as XmlNode;
            if(domNode == null) {
                throw new ArgumentException("component must be an XMLNode");
            }

            // get the new value as a string
            //
            string valueAsString = value as string;
            // Non-string values are formatted with XmlConvert, so they can be read back by
            // GetValueFromString.
            if(value != null && valueAsString == null) {
                valueAsString = XmlNodePropertyDescriptor.GetValueAsString(value);
            }

            XmlNode foundNode = null;
            string oldValue = null;

            if(nodeIsAttribute) {
                foundNode = domNode.Attributes.GetNamedItem(this.Name);
            } else {
                for(XmlNode child = domNode.FirstChild; child != null; child = child.NextSibling) {
                    if(child.Name == this.Name) {
                        foundNode = child;
                        break;
                    }
                }
            }
            // If no matching attribute or child exists, nothing is created and the call has no
            // effect.
            if(foundNode != null) {
                try {
                    oldValue = foundNode.InnerText;
                    foundNode.InnerText = valueAsString;

                    // do not validate if there are no schemas
                    //
                    if(foundNode.OwnerDocument != null && foundNode.OwnerDocument.Schemas.Count > 0) {
                        // Only the changed node is validated; every validation message becomes an
                        // exception through OnValidateChild.
                        foundNode.OwnerDocument.Validate(new ValidationEventHandler(OnValidateChild), foundNode);
                    }
                } catch {
                    // Any failure, including a validation error, puts the previous text back
                    // before rethrowing, so the document is not left holding a rejected value.
                    foundNode.InnerText = oldValue;
                    throw;
                }
            }
        }

        /// <summary>
        /// Formats known scalars in XML Schema lexical form; for example, true becomes "true", and
        /// a DateTime keeps its kind. Any other value uses ToString.
        /// </summary>
        static string GetValueAsString(object value) {
            if(value is bool) {
                return XmlConvert.ToString((bool)value);
            }
            if(value is byte) {
                return XmlConvert.ToString((byte)value);
            }
            if(value is char) {
                return XmlConvert.ToString((char)value);
            }
            if(value is DateTime) {
                return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind);
            }
            if(value is decimal) {
                return XmlConvert.ToString((decimal)value);
            }
            if(value is double) {
                return XmlConvert.ToString((double)value);
            }
            if(value is Guid) {
                return XmlConvert.ToString((Guid)value);
            }
            if(value is short) {
                return XmlConvert.ToString((short)value);
            }
            if(value is int) {
                return XmlConvert.ToString((int)value);
            }
            if(value is long) {
                return XmlConvert.ToString((long)value);
            }
            if(value is sbyte) {
                return XmlConvert.ToString((sbyte)value);
            }
            if(value is float) {
                return XmlConvert.ToString((float)value);
            }
            if(value is TimeSpan) {
                return XmlConvert.ToString((TimeSpan)value);
            }
            if(value is ushort) {
                return XmlConvert.ToString((ushort)value);
            }
            if(value is uint) {
                return XmlConvert.ToString((uint)value);
            }
            if(value is ulong) {
                return XmlConvert.ToString((ulong)value);
            }
            return value.ToString();
        }
        #region GetValueFromString
        /// <summary>
        /// Parses text by the fixed property type. Other IConvertible types go through the string's
        /// IConvertible.ToType, and types that are not IConvertible give null, so GetValue returns
        /// the raw string.
        /// </summary>
        object GetValueFromString(string value) {
            if(type == typeof(bool)) {
                return XmlConvert.ToBoolean(value);
            }
            if(type == typeof(byte)) {
                return XmlConvert.ToByte(value);
            }
            if(type == typeof(char)) {
                return XmlConvert.ToChar(value);
            }
            if(type == typeof(DateTime)) {
                return XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind);
            }
            if(type == typeof(decimal)) {
                return XmlConvert.ToDecimal(value);
            }
            if(type == typeof(double)) {
                return XmlConvert.ToDouble(value);
            }
            if(type == typeof(Guid)) {
                return XmlConvert.ToGuid(value);
            }
            if(type == typeof(short)) {
                return XmlConvert.ToInt16(value);
            }
            if(type == typeof(int)) {
                return XmlConvert.ToInt32(value);
            }
            if(type == typeof(long)) {
                return XmlConvert.ToInt64(value);
            }
            if(type == typeof(sbyte)) {
                return XmlConvert.ToSByte(value);
            }
            if(type == typeof(float)) {
                return XmlConvert.ToSingle(value);
            }
            if(type == typeof(TimeSpan)) {
                return XmlConvert.ToTimeSpan(value);
            }
            if(type == typeof(ushort)) {
                return XmlConvert.ToUInt16(value);
            }
            if(type == typeof(uint)) {
                return XmlConvert.ToUInt32(value);
            }
            if(type == typeof(ulong)) {
                return XmlConvert.ToUInt64(value);
            }
            if(typeof(IConvertible).IsAssignableFrom(type)) {
                return ((IConvertible)value).ToType(type, null);
            }
            return null;
        }
        #endregion
        #region OnValidateChild
        /// <summary>
        /// Throws for every validation message, warnings included, so SetValue's catch restores the
        /// old text.
        /// </summary>
        void OnValidateChild(object sender, ValidationEventArgs e) {
            throw e.Exception;
        }
        #endregion
    }
}
