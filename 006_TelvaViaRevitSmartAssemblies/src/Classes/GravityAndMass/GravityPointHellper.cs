/*
 * Works out an assembly's mass and gravity point. It gathers the assembly's members, runs the
 * NoSolidRebarMass helper's pre step, and passes the members, the configuration's insert flag and
 * the helper's rebar solid function to GravityPointManager.CalculateAssemblyMass. It then runs the
 * helper's post step, writes the gravity point coordinates, and logs any reported members. The
 * helper's pre and post calls bracket the mass calculation.
 */
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx;
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelvaVia.ElementUtils;
using TelvaVia.Revit.Extentions.GravityPoint;
using TelvaVia.Revit.Extentions.Utilities;
using TelvaVia.Revit.FramingExtensions4D.Classes.Assembly.Utils.SmartAssemblySpecific;
using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using TelvaVia.Revit.FramingExtensions4D.Forms.AssemblyErrorReport;
using TelvaVia.Utilities.AppDomainUtils;

namespace TelvaVia.Revit.SmartAssemblies.Classes.GravityAndMass
{
    /// <summary>The mass and gravity point of a new assembly, as the recalculation works them out.</summary>
    public static class GravityPointHellper
    {
        /// <summary>
        /// Writes each member's and the assembly's mass and the gravity point coordinates; members
        /// without solid or density are logged. The gravity point family is placed when the
        /// configuration says so.
        /// </summary>
        public static void CalculateMassAndInsertGravityPoint(UIApplication uiApp, DefaultWorkShopmanager configuration, AssemblyInstance assembly, Element mainElement,
            string elementMassParameterName, string assemblyMassParameterName)
        {
            // A null assembly ends the method with nothing written or logged.
            if (assembly == null)
            {
                return;
            }
            List<Element> members = AssemblyUtils.GetAllAssemblyElements(assembly);
            var rebarMass = new NoSolidRebarMass(assembly, true);
            rebarMass.PreGravityMassCalculation(members);
            // Starts null and is filled only through the ref argument, so the check further down
            // guards against both null and an empty list.
            Tuple<AssemblyInstance, List<Tuple<ElementId, Element, GravityPointManager.GravityPointMissinCommponent, GravityPointManager.GravityPointErroLogItemTextData>>> errors = null;
            // Members go by ref, so later steps see whatever list the call leaves. The gravity
            // point library folder is picked by the document's display unit system.
            GravityPointManager.CalculateAssemblyMass(assembly, mainElement, ref members, uiApp, ref errors, new List<View>(), configuration.AssemblyViewsConfig.InsertGravityPoint,
                LibraryUtilities.GetLibraryLocation(assembly.Document.DisplayUnitSystem, ConfigAppDomain.GetComponentLibaryPath(), true), elementMassParameterName, assemblyMassParameterName,
                false, false, true, null, SmartAssemblyUtils.IsElementAllowedForGravityPointCalculation, rebarMass.GetRebarSolidFunc());
            // Pairs with the pre step above and must follow the calculation.
            rebarMass.PostGravityMassCalculation();
            // Runs after the calculation so GetGravityPoint reads the assembly's point as it now
            // stands.
            new GravityPointCoordinates(assembly, mainElement).SetCoordinateParameters();
            if (errors != null && errors.Item2.Count > 0)
            {
                AssemblyErrorLoger.Log(ReportItemType.GravityPointError, errors);
            }
        }
    }
}
