/*
 * Pairs a split curve with six opposed direction vectors built from three input directions, and
 * defines arguments holding a profile and a split orientation.
 */
using TelvaVia.Common;
using TelvaVia.GeometryAnalyzer.ValueObjects;
using TelvaVia.Revit.Extentions;
using TelvaVia.SplitExtentions.Enums;
using Autodesk.Revit.DB;
using PositionVectors = TelvaVia.Revit.SmartAssemblies.TMP.DimensionSystem.PositionVectors;
namespace TelvaVia.SplitExtentions.Providers.MainSplitLineAndDirsByOrientation
{
    /// <summary>
    /// Класс создает линию деления и читает дирнормали для той или иной геометрии   
    /// </summary>
    public class SplitLineAndDirs
    {
        public Curve SplitCurve { get; private set; }
        public PositionVectors PV { get; private set; }
 
        public SplitLineAndDirs(Curve splitCurve, XYZ bottomToTop, XYZ leftToRight, XYZ normal)
        {
            SplitCurve = splitCurve;

            // Each pair of opposite sides comes from one input and its negation, so leftToRight
            // (1,0,0) gives Right (1,0,0) and Left (-1,0,0); a null input leaves both of its sides
            // null.
            PV = new PositionVectors()
            {                
                Left = leftToRight?.Negate(),
                Right = leftToRight,

                Bottom = bottomToTop?.Negate(),
                Top = bottomToTop,

                Back = normal?.Negate(),
                Front = normal
            };
        }
    }

    /// <summary>
    /// Both properties have private setters, so they can be assigned only inside this class.
    /// </summary>
    public class SplitLineAndDirsByOrientationProviderArgs
    {
        public ProfileByVectors Profile { get; private set; }
        public SplitDirection SplitOrientation { get; private set; }
    }
}
