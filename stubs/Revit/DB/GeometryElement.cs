// Stand-in for the Revit API (Autodesk.Revit.DB.GeometryElement).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>, System.IDisposable
    {
        private readonly List<GeometryObject> items;
        public GeometryElement(IEnumerable<GeometryObject> items) { this.items = items.ToList(); }
        /// <summary>
        /// Only solids are transformed here; Revit transforms every geometry object.
        /// </summary>
        public GeometryElement GetTransformed(Transform t) => new GeometryElement(items.Select(g => g is Solid s ? (GeometryObject)SolidUtils.CreateTransformed(s, t) : g));
        public IEnumerator<GeometryObject> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        public void Dispose() { }
    }
}
