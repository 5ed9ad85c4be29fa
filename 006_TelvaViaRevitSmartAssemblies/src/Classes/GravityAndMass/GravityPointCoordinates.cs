using Autodesk.Revit.DB;
using TelvaVia.ElementUtils;

namespace TelvaVia.Revit.SmartAssemblies.Classes.GravityAndMass
{
    /// <summary>
    /// Writes the gravity point of an assembly, stored on the assembly as "Gravity Point X/Y/Z",
    /// into the main element's parameters of the same names, relative to the assembly origin.
    /// </summary>
    public class GravityPointCoordinates
    {
        public const string X = "Gravity Point X";
        public const string Y = "Gravity Point Y";
        public const string Z = "Gravity Point Z";

        private readonly AssemblyInstance _assembly;
        private readonly Element _mainElement;

        public GravityPointCoordinates(AssemblyInstance assembly, Element mainElement)
        {
            _assembly = assembly;
            _mainElement = mainElement;
        }

        public void SetCoordinateParameters()
        {
            XYZ point = Revit.Extentions.GravityPoint.GravityPointManager.GetGravityPoint(_assembly);
            if (point == null)
                return;
            XYZ local = _assembly.GetTransform().Inverse.OfPoint(point);
            foreach (Element e in new[] { (Element)_assembly, _mainElement })
            {
                if (e == null)
                    continue;
                ParameterUtilsAc.SetParameterValue(e, X, local.X);
                ParameterUtilsAc.SetParameterValue(e, Y, local.Y);
                ParameterUtilsAc.SetParameterValue(e, Z, local.Z);
            }
        }
    }
}
