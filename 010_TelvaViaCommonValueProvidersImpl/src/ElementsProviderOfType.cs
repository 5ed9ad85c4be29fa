/*
 * Returns, for any Revit document passed in, the elements GetElementsOfCategoryClass yields for
 * one type fixed at construction.
 */
using TelvaVia.Common.ValueProviders.Interfaces;
using TelvaVia.ElementUtils;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace TelvaVia.Common.ValueProviders.Implementations.ElementValues
{
    public class ElementsProviderOfType : IValueProvider<Document, List<Element>>
    {
        /// <summary>
        /// Set only by the constructor, so each Provide call uses the same type.
        /// </summary>
        private Type _type;
        public ElementsProviderOfType(Type type)
        {
            _type = type;
        }

        public List<Element> Provide(Document doc)
        {
            return doc.GetElementsOfCategoryClass(_type);
        }
    }
}
