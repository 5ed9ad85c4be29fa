using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;

namespace TelvaVia.Revit.SmartAssemblies.Classes.GravityAndMass
{
    public partial class NoSolidRebarMass
    {
        /// <summary>Rebars count in the mass when the configuration makes rebar images (its rebars are part of the drawings).</summary>
        public NoSolidRebarMass(AssemblyInstance assembly, DefaultWorkShopmanager configuration)
            : this(assembly, configuration?.AssemblyViewsConfig?.CreateRebarImages ?? false)
        {
        }
    }
}
