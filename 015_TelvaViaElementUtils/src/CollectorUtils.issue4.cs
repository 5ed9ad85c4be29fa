using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelvaVia.ElementUtils
{
    public static partial class CollectorUtils
    {
        /// <summary>
        /// The document's elements whose class is type (or derives from it), collected anew on each call.
        /// </summary>
        public static List<Element> GetElementsOfCategoryClass(this Document doc, Type type)
        {
            return new FilteredElementCollector(doc).OfClass(type).ToElements().ToList();
        }
    }
}
