/*
 * Computes an assembly's mass and gravity point in one pass over its members and keeps the point
 * for later lookup. CalculateAssemblyMass must run for an assembly before GetGravityPoint returns
 * anything for it. The points live in one static dictionary that every call shares. Members that
 * cannot be weighed are skipped and handed back through the errors reference rather than stopping
 * the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.ElementUtils;

namespace TelvaVia.Revit.Extentions.GravityPoint
{
    /// <summary>
    /// Mass and gravity point of an assembly: each counted member's mass is its volume times its
    /// density (its "Density" parameter, or of its type), written to the element mass parameter; the
    /// assembly mass is their sum, and the gravity point the mass-weighted centre of the members'
    /// solids. Members without a solid or a density are reported.
    /// </summary>
    public static class GravityPointManager
    {
        public const string DensityParameterName = "Density";

        public enum GravityPointMissinCommponent { Solid, Density }

        public class GravityPointErroLogItemTextData
        {
            public string Text { get; set; }
        }

        /// <summary>
        /// Keyed by UniqueId. A later run for the same assembly overwrites its entry, and a run
        /// whose total mass is zero leaves any point stored by an earlier run in place.
        /// </summary>
        private static readonly Dictionary<string, XYZ> GravityPoints = new Dictionary<string, XYZ>();

        public static XYZ GetGravityPoint(AssemblyInstance assembly)
        {
            // Null for a null assembly or for one that no run has given a positive mass.
            return assembly != null && GravityPoints.TryGetValue(assembly.UniqueId, out XYZ point) ? point : null;
        }

        public static double CalculateAssemblyMass(AssemblyInstance assembly, Element mainElement, ref List<Element> members, UIApplication uiApp,
            ref Tuple<AssemblyInstance, List<Tuple<ElementId, Element, GravityPointMissinCommponent, GravityPointErroLogItemTextData>>> errors,
            List<View> views, bool insertGravityPointFamily, string libraryLocation, string elementMassParameterName, string assemblyMassParameterName,
            bool updateOnlyHostParameters, bool updateParametersIfValuesAreTheSame, bool skipInsertingInNotCurrentRevitLinks,
            Predicate<Element> checkIfElementMembersHasHostArea, Predicate<Element> isAllowedForGravityPointCalculation, Func<Element, Solid> getRebarSolidFunction)
        {
            // With no list passed in, the assembly's own members are loaded and written back
            // through the ref parameter, so the caller gets the list that was used.
            if (members == null)
            {
                members = assembly.GetMemberIds().Select(assembly.Document.GetElement).ToList();
            }
            var missing = new List<Tuple<ElementId, Element, GravityPointMissinCommponent, GravityPointErroLogItemTextData>>();
            double totalMass = 0;
            XYZ moment = XYZ.Zero;
            // A member is left out, and not reported, when it is null, when the host-area
            // predicate is given and true for it, or when the allowed predicate is given and false
            // for it; a null predicate filters nothing.
            foreach (Element member in members.Where(m => m != null && (checkIfElementMembersHasHostArea == null || !checkIfElementMembersHasHostArea(m)) && (isAllowedForGravityPointCalculation == null || isAllowedForGravityPointCalculation(m))))
            {
                // ElementSolid gives nothing for rebars, so they reach getRebarSolidFunction; a
                // member lacking both a solid and a density is reported only for its solid.
                Solid solid = ElementSolid(member) ?? getRebarSolidFunction?.Invoke(member);
                if (solid == null || solid.Volume <= 0)
                {
                    missing.Add(Missing(member, GravityPointMissinCommponent.Solid, "The element has no solid."));
                    continue;
                }
                double density = ParameterUtilsAc.GetParameterValueInstaceOrTypeAsDouble(member, DensityParameterName);
                if (density <= 0)
                {
                    missing.Add(Missing(member, GravityPointMissinCommponent.Density, "The element has no density."));
                    continue;
                }
                // Example: volume 2 and density 3 give mass 6, and with the centroid at (1,0,0)
                // this adds (6,0,0) to the moment.
                double mass = solid.Volume * density;
                // With updateOnlyHostParameters the member's parameter is not written, but its
                // mass still counts toward the assembly.
                if (!updateOnlyHostParameters)
                {
                    SetMass(member, elementMassParameterName, mass, updateParametersIfValuesAreTheSame);
                }
                totalMass += mass;
                moment = moment + solid.ComputeCentroid() * mass;
            }
            // Written even when the total is zero.
            SetMass(assembly, assemblyMassParameterName, totalMass, updateParametersIfValuesAreTheSame);
            if (totalMass > 0)
            {
                // Mass-weighted mean: mass 6 at (1,0,0) and mass 2 at (5,0,0) give (16,0,0) / 8 =
                // (2,0,0).
                GravityPoints[assembly.UniqueId] = moment / totalMass;
            }
            if (missing.Count > 0)
            {
                // Set only when something was missing; otherwise the caller's value stays as it
                // was.
                errors = Tuple.Create(assembly, missing);
            }
            return totalMass;
        }

        /// <summary>Writes the mass unless the parameter already holds it (then only when asked to).</summary>
        private static void SetMass(Element element, string parameterName, double mass, bool evenIfTheSame)
        {
            if (evenIfTheSame || Math.Abs(ParameterUtilsAc.GetParameterValueInstaceOrTypeAsDouble(element, parameterName) - mass) > 1e-9)
            {
                ParameterUtilsAc.SetParameterValue(element, parameterName, mass);
            }
        }

        /// <summary>The element's largest solid (rebars have none of their own).</summary>
        private static Solid ElementSolid(Element element)
        {
            GeometryElement geometry = element.Category?.Id.IntegerValue == (int)BuiltInCategory.OST_Rebar ? null : element.get_Geometry(new Options());
            if (geometry == null)
            {
                return null;
            }
            // Solids inside geometry instances count too. Only the solid with the largest volume
            // is kept, so a member made of several solids is weighed by that one alone.
            return geometry.OfType<Solid>()
                .Concat(geometry.OfType<GeometryInstance>().SelectMany(i => i.GetInstanceGeometry().OfType<Solid>()))
                .Where(s => s.Volume > 0).OrderByDescending(s => s.Volume).FirstOrDefault();
        }

        private static Tuple<ElementId, Element, GravityPointMissinCommponent, GravityPointErroLogItemTextData> Missing(Element e, GravityPointMissinCommponent what, string text)
        {
            return Tuple.Create(e.Id, e, what, new GravityPointErroLogItemTextData { Text = text });
        }
    }
}
