using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>How the views of an assembly are made and what an assembly holds.</summary>
    public class AssemblyViewConfig : IViewConfig
    {
        public List<AssemblyViewConfigItem> AssemblyViewConfigItems { get; set; } = new List<AssemblyViewConfigItem>();

        /// <summary>Openings and holes hosted by the main element become members of its assembly.</summary>
        public bool IncludeOpeningsToAssembly { get; set; }

        /// <summary>The configuration an assembly was made with is stored on it, so it can be edited per assembly.</summary>
        public bool PersistConfigurationAssemblyWasCreatedWith { get; set; } = true;

        public bool InsertGravityPoint { get; set; }

        /// <summary>A sheet numbered after the assembly holds its views.</summary>
        public bool CreateSheet { get; set; } = true;

        /// <summary>Images of the rebars hosted by an assembly's elements are made with its views.</summary>
        public bool CreateRebarImages { get; set; }

        /// <summary>
        /// The views of the assembly that go on its sheet: those of the configured views that are
        /// created as assembly views (named "assembly name - view name"), in the configuration's order.
        /// </summary>
        public List<View> GetAllViewsToCopyToNewSheet(AssemblyInstance assembly, List<View> views)
        {
            var result = new List<View>();
            foreach (AssemblyViewConfigItem item in AssemblyViewConfigItems.Where(i => i.CreateView))
            {
                result.AddRange(views.Where(v => !(v is ViewSheet) && v.Name == assembly.Name + " - " + item.ViewName && !result.Contains(v)));
            }
            return result;
        }

        /// <summary>Element tags are placed with leaders.</summary>
        public bool TagWithLeaders { get; set; }

        /// <summary>
        /// The configured view a view of an assembly was made from: views are named
        /// "assembly name - view name", the longest view name that fits when several end alike; null for a view made otherwise.
        /// </summary>
        public AssemblyViewConfigItem GetViewParameters(View view)
        {
            return AssemblyViewConfigItems.FirstOrDefault(i => view.Name == i.ViewName)
                ?? AssemblyViewConfigItems.Where(i => view.Name.EndsWith(" - " + i.ViewName)).OrderByDescending(i => i.ViewName.Length).FirstOrDefault();
        }

        public IViewConfigItem GetIViewParameters(View view)
        {
            return GetViewParameters(view);
        }

        /// <summary>Section viewers are shrunk or extended to halfway between the assembly and its first dimension.</summary>
        public bool ShrinkViewers { get; set; }
        /// <summary>Section views are moved to halfway between the element and the first dimension of the front view.</summary>
        public bool MoveSectionsBetweenAssemblieAndFirstDiemnsionInFrontView { get; set; }
        /// <summary>The front view gets spot elevations of the members' tops and bottoms.</summary>
        public bool PlaceSpotDimensionsInFrontView { get; set; }
        /// <summary>The front view of a framing member is flipped so that it is seen from its facing side.</summary>
        public bool FlipFrontView { get; set; }
        /// <summary>A wall's front and back views change places.</summary>
        public bool ReverseFrontBackViews { get; set; }
        /// <summary>The free detail views are made later by their own command, not with the update.</summary>
        public bool CreateDetailViewsLaterWithOtherCommand { get; set; }

        /// <summary>Each item takes the id of the view template of its name in the document (none when there is no such template).</summary>
        public void SetAllViewTemplates(Document doc)
        {
            var templates = new FilteredElementCollector(doc).OfClass(typeof(View)).Cast<View>().Where(v => v.IsTemplate).ToList();
            foreach (var item in AssemblyViewConfigItems)
                item.ViewTemplateId = templates.FirstOrDefault(t => t.Name == item.ViewTemplateName)?.Id ?? ElementId.InvalidElementId;
        }
    }
}
