/*
 * Picks a grid family instance out of the current selection and hands it, with the auto flag and
 * truss mode, to the Modify3DGrid overload that takes an instance.
 */
using Ac;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using TelvaVia.Utilities;
using TelvaVia.ElementUtils;
using TelvaVia.ElementExtentions;
using TelvaVia.Revit.Extentions;
using Autodesk.Revit.DB.Structure;
using Tallenex.Mui;
using System.Windows.Documents;
using System.Windows.Media.Media3D;


namespace TelvaVia.Revit.TrussRT
{
    public partial class Core
    {
        void Modify3DGrid(
            bool auto,
            String trussmode)
        {
            MuiProgress.Status("Reading model...");

            List<Element> elementList = TelvaVia.ElementUtils.SelectionUtils.GetSelectionElements(uiApp.ActiveUIDocument);

            // Stays null if no selected element matches, and that null is still passed on to the
            // overload.
            FamilyInstance oldgrid = null;

            foreach (Element e in elementList)
            {
                if (e is FamilyInstance)
                {
                    var fi = (FamilyInstance)e;
                    if(StringUtils.CompareByLeft(fi.Symbol.Family.Name, FAMILY_GRID_LEFTPART))//Для выбранного семейства подходит любой типоразмер в нем - полюбому начинается с FAMILY_GRID_LEFTPART
                    {
                        oldgrid = fi;
                        // Only the first match in selection order is used, even when several grid
                        // instances are selected.
                        break;
                    }
                }
            }
            
            Modify3DGrid(oldgrid, auto, trussmode);
        }
    }
}
