/*
 * Zooms a Revit UI view to fit its contents, and does nothing when no UI view is passed in.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;


namespace TelvaVia.Revit.SmartAssemblies.Migrate2014
{ 
    public static class ZoomToSheet
    {
        public static void ZoomViewToSheet(ViewSheet sheetView, UIView currentUI)
        {
            // Any exception thrown while zooming is caught and discarded, so callers never see a
            // failure from this method.
            try
            {
                if (currentUI != null)
                {

                    currentUI.ZoomToFit();
                }

            }
            catch
            {

            }
        }
    }
}
