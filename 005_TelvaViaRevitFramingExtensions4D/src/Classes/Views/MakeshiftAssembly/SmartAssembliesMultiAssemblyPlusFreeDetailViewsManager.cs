/*
 * Makes or reuses one section view for each configured view item marked as a free view, and gives
 * the collected views to the dimensioning callback. The constructor only stores the document, the
 * assembly, the configuration and the callback; Update does all the work. The views must be
 * created inside an open Revit transaction. For an assembly "W1" and an item "Front", the view is
 * named "W1 - Front".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    /// <summary>
    /// The free detail views of an assembly (items made as free views): each is made where it is
    /// missing (a section view named "assembly name - view name", cropped to the assembly) and
    /// dimensioned as a free view.
    /// </summary>
    public class SmartAssembliesMultiAssemblyPlusFreeDetailViewsManager
    {
        private readonly UIDocument _uiDoc;
        private readonly AssemblyInstance _assembly;
        private readonly DefaultWorkShopmanager _configuration;
        private readonly Action<DefaultWorkShopmanager, List<Element>, Element, List<View>, AssemblyInstance, bool, bool, bool> _createDimensions;

        public SmartAssembliesMultiAssemblyPlusFreeDetailViewsManager(UIDocument uiDoc, AssemblyInstance assembly, DefaultWorkShopmanager configuration,
            Action<DefaultWorkShopmanager, List<Element>, Element, List<View>, AssemblyInstance, bool, bool, bool> createDimensions)
        {
            _uiDoc = uiDoc;
            _assembly = assembly;
            _configuration = configuration;
            _createDimensions = createDimensions;
        }

        public void Update()
        {
            var doc = _uiDoc.Document;
            var views = new List<View>();
            foreach (var item in _configuration.AssemblyViewsConfig.AssemblyViewConfigItems.Where(i => i.CreateFreeView))
            {
                string name = _assembly.Name + " - " + item.ViewName;
                // A view is reused when it has the exact name, searched among every section view
                // in the document. A reused view keeps its current crop; only a new view is cut to
                // the assembly's bounding box.
                var view = new FilteredElementCollector(doc).OfClass(typeof(ViewSection)).Cast<ViewSection>().FirstOrDefault(v => v.Name == name)
                    ?? ViewSection.CreateSection(doc, AssemblyCreator.SectionViewFamilyTypeId(doc), _assembly.get_BoundingBox(null));
                // A new view gets its name here; a found view already has this name, so nothing
                // changes.
                view.Name = name;
                views.Add(view);
            }
            // With no free-view items, nothing is dimensioned and the assembly's main element is
            // never looked up.
            if (views.Count == 0)
                return;
            var main = _assembly.GetMainElementOfAssembly(out List<Element> members);
            // The callback gets the main element and the member list filled by the out parameter,
            // together with the fixed flags false, true and false.
            _createDimensions(_configuration, members, main, views, _assembly, false, true, false);
        }
    }
}
