using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    public partial class AssemblyViewConfig
    {
        /// <summary>Element tags are placed with leaders.</summary>
        public bool TagWithLeaders { get; set; }

        /// <summary>
        /// The configured view a view of an assembly was made from: views are named
        /// "assembly name - view name"; null for a view made otherwise.
        /// </summary>
        public AssemblyViewConfigItem GetViewParameters(View view)
        {
            return AssemblyViewConfigItems.FirstOrDefault(i => view.Name == i.ViewName || view.Name.EndsWith(" - " + i.ViewName));
        }
    }

    public partial class AssemblyViewConfigItem
    {
        /// <summary>The view shows the gravity point of the main element, with its dimensions.</summary>
        public bool GravityPointIsVisible { get; set; }

        /// <summary>The view gets the grids of the steel details.</summary>
        public bool InsertGrids { get; set; }

        /// <summary>The tag the view's elements get.</summary>
        public AssemblyViewTagTemplate TagTemplate { get; set; }

        public bool IsGridsInsertable()
        {
            return InsertGrids;
        }
    }

    /// <summary>Whether the elements of a view are tagged.</summary>
    public class AssemblyViewTagTemplate
    {
        public bool CreateTag { get; set; }
    }
}

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    public partial class AssemblyViewConfigItem
    {
        /// <summary>The view's role in its assembly (the view's own record of it).</summary>
        public static RevitAssemblyViewType GetViewType(Autodesk.Revit.DB.View view)
        {
            return view.GetViewType();
        }
    }
}

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>The smart tagging reads a view's configuration through IViewConfig.</summary>
    public partial class AssemblyViewConfig : IViewConfig
    {
        public IViewConfigItem GetIViewParameters(View view)
        {
            return GetViewParameters(view);
        }
    }

    public partial class AssemblyViewConfigItem : IViewConfigItem
    {
        /// <summary>The view's role in the assembly.</summary>
        public RevitAssemblyViewType AssemblieViewType { get; set; }

        /// <summary>The smart tags the view gets.</summary>
        public SmartTags.TaggingTemplate TaggingTemplate { get; set; }
    }
}

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>What an update does with the assembly's views.</summary>
    public partial class AssemblyViewConfig
    {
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

    public partial class AssemblyViewConfigItem
    {
        /// <summary>The view is brought up to date (made again where needed) by an update.</summary>
        public bool UpdateView { get; set; } = true;
        /// <summary>Name of the view template the view gets.</summary>
        public string ViewTemplateName { get; set; } = "";
        /// <summary>The template's id in the current document (SetAllViewTemplates).</summary>
        [System.Xml.Serialization.XmlIgnore]
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;
        /// <summary>How the section view is turned in its plane.</summary>
        public ViewSectionRotation Rotation { get; set; }
    }
}
