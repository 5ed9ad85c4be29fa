using System.Collections.Generic;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>How the views of an assembly are made and what an assembly holds.</summary>
    public partial class AssemblyViewConfig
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
    }

    /// <summary>One view of an assembly: its name and whether it is made.</summary>
    public class AssemblyViewConfigItem
    {
        public string ViewName { get; set; } = "";

        public bool CreateView { get; set; } = true;

        /// <summary>A view made for the element alone, outside the assembly's sheet.</summary>
        public bool CreateFreeView { get; set; }

        public DimensioningTemplate DimensioningTemplate { get; set; }

        public bool IsCreateViewOrCreateFreeView()
        {
            return CreateView || CreateFreeView;
        }
    }

    public class DimensioningTemplate
    {
        public DimensioningGUID DimensioningGUID { get; set; }
    }

    /// <summary>The dimensioning configuration a view uses; "-1" for none.</summary>
    public class DimensioningGUID
    {
        public string GUID { get; set; } = "-1";
    }
}
