// Stand-in for the Revit API (Autodesk.Revit.DB.Structure.RebarContainer).
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Structure
{
    public class RebarContainer : Element, IEnumerable<RebarContainerItem>
    {
        public List<RebarContainerItem> Items { get; } = new List<RebarContainerItem>();
        public IEnumerator<RebarContainerItem> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
    }
}
