// Stand-in for the Revit API (Autodesk.Revit.DB.ExtensibleStorage.Field): one field of a schema.
using System;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Field
    {
        internal Field(string name, ContainerType containerType, Type keyType, Type valueType)
        {
            FieldName = name; ContainerType = containerType; KeyType = keyType; ValueType = valueType;
        }
        public string FieldName { get; }
        public ContainerType ContainerType { get; }
        /// <summary>The key type of a map field; null for simple and array fields.</summary>
        public Type KeyType { get; }
        public Type ValueType { get; }
        public Schema Schema { get; internal set; }
    }
}
