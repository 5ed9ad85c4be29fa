/*
 * Implements a Revit dynamic updater that collects newly added structural framing elements into a
 * list on a shared TwoBeamsFramer singleton. Once two elements are collected, it frames them as a
 * pair, deletes both, and disables itself. The static methods register, enable, disable and
 * unregister the updater. Each creates a short-lived instance only to get the same fixed
 * UpdaterId. RegisterUpdater must run before Execute can fire, and it also re-enables the updater
 * after Execute has switched it off. Exceptions in every method are caught and discarded, so
 * failures leave no trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using TelvaVia.Revit.TrussRT;
using TelvaVia.Utilities.WindowsUtilities;
using TelvaVia.ElementUtils;
using Microsoft.VisualBasic.CompilerServices;

public class BeamByPickLineTrigger : IUpdater
{
    private UpdaterId _updaterId;
    private UIApplication _uiApp;
    private AddInId _addinId;

    public BeamByPickLineTrigger(AddInId addInId, UIApplication uiApp)
    {
        this._addinId = addInId;
        this._uiApp = uiApp;
        // The GUID is fixed, so every instance, including the throwaway ones built in the static
        // methods, reports the same UpdaterId. If it changed, a registration made under the old id
        // could no longer be found or removed.
        this._updaterId = new UpdaterId(addInId, Guid.Parse("6454BE2A-5F74-49A7-B1F2-0CCFE6DF2EF3"));
    }

    /// <summary>
    ///     Register the updater
    /// </summary>
    public static object RegisterUpdater(AddInId addInId, UIApplication uiApp)
    {
        {
            var updater = new BeamByPickLineTrigger(addInId, uiApp);
            if (!UpdaterRegistry.IsUpdaterRegistered(updater.GetUpdaterId()))
            {
                UpdaterRegistry.RegisterUpdater(updater, true);
                var itemCategoryFilter = new ElementMulticategoryFilter(new List<ElementId>() 
                { 
                    new ElementId(BuiltInCategory.OST_StructuralFraming) 
                }, false);
                // The filter is not inverted, so it matches structural framing only. The trigger
                // fires only when such elements are added, not when they are modified or deleted.
                UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), itemCategoryFilter, Element.GetChangeTypeElementAddition());
            }

            // Enable if disabled
            else if (!UpdaterRegistry.IsUpdaterEnabled(updater.GetUpdaterId()))
            {
                // This branch runs only when the updater is already registered, so the filter and
                // trigger are not added a second time.
                EnableUpdater(addInId);
            }
        }

        return null;
    }

    /// <summary>
    /// Enable updater
    /// </summary>
    public static void EnableUpdater(AddInId addInId)
    {
        try
        {
            // A null UIApplication is enough here because only the id is used. The instance is
            // never executed.
            UpdaterRegistry.EnableUpdater((new BeamByPickLineTrigger(addInId, null)).GetUpdaterId());
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ex.ToString();
            ProjectData.ClearProjectError();
        }

    }

    /// <summary>
    /// Disable Updater
    /// </summary>
    public static void DisableUpdater(AddInId addInId)
    {
        try
        {
            UpdaterRegistry.DisableUpdater((new BeamByPickLineTrigger(addInId, null)).GetUpdaterId());
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ex.ToString();
            ProjectData.ClearProjectError();
        }

    }

    /// <summary>
    ///     Unregister the updater
    /// </summary>
    public static object UnregisterUpdater(AddInId addInId)
    {
        try
        {
            var this_updater = new BeamByPickLineTrigger(addInId, null);
            // Unregistering an id that is not registered is skipped rather than attempted.
            if (UpdaterRegistry.IsUpdaterRegistered(this_updater.GetUpdaterId()))
            {
                UpdaterRegistry.UnregisterUpdater(this_updater.GetUpdaterId());
            }
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
        }

        return null;
    }

    /// <summary>
    ///     Execute the primary revision method
    /// </summary>
    public void Execute(UpdaterData data)
    {
        try
        {
            data.GetDocument();

            // The newly drawn beam is taken from the current selection, or from the updater data's
            // added elements when nothing is selected.
            var selectedBeam = _uiApp.ActiveUIDocument.GetSelectionElements()?.FirstOrDefault()
                ?? data.GetAddedElementIds().Select(id => data.GetDocument().GetElement(id)).FirstOrDefault();

            // The singleton persists across Execute calls. This is how the first beam waits in its
            // list until a second one arrives.
            if(Core.TwoBeamsFramerSingleton == null)
            {
                Core.TwoBeamsFramerSingleton = new TwoBeamsFramer(_uiApp,
                BeamPlacementBy.Curve);
            }

            // Entries are compared by integer id, so the same beam reported twice counts once.
            if (!Core.TwoBeamsFramerSingleton.SelectedBeamsFromPickLine
                .Any(x => x.Id.IntegerValue == selectedBeam.Id.IntegerValue))
            {
                Core.TwoBeamsFramerSingleton.SelectedBeamsFromPickLine.Add(selectedBeam);
            }

            // For example, the first addition leaves the count at 1 and nothing else happens. The
            // second makes it 2: index 0 becomes the top beam and index 1 the bottom beam.
            if (Core.TwoBeamsFramerSingleton.SelectedBeamsFromPickLine.Count == 2
                & Core.TwoBeamsFramerSingleton.SelectedBeamsFromPickLine != null)
            {
                var topBeam = (FamilyInstance)Core.TwoBeamsFramerSingleton.SelectedBeamsFromPickLine[0];
                var botBeam = (FamilyInstance)Core.TwoBeamsFramerSingleton.SelectedBeamsFromPickLine[1];

                // The list is cleared before framing, so the next pair starts from an empty list
                // even if a later step throws.
                Core.TwoBeamsFramerSingleton.SelectedBeamsFromPickLine.Clear();

                Core.TwoBeamsFramerSingleton.FrameTwoBeamsCreate(topBeam, botBeam);

                topBeam.Document.DeleteElement(topBeam);
                botBeam.Document.DeleteElement(botBeam);

                // Once disabled, the updater stops collecting further framing additions until
                // EnableUpdater or RegisterUpdater turns it back on.
                DisableUpdater(_addinId);

                WindowsMessaging.SendDubleEscPress();
            }

        }
        catch (Exception ex)
        {
            // The exception is discarded, so a failed pairing is not reported.
            ProjectData.SetProjectError(ex);
            ex.ToString();
            ProjectData.ClearProjectError();
        }

    }

    public UpdaterId GetUpdaterId() => _updaterId;

    public ChangePriority GetChangePriority() => (ChangePriority)16;

    public string GetUpdaterName() => "ExampleVendor Truss Updater";

    public string GetAdditionalInformation() => "ExampleVendor Framing Updater. Monitors added beams by pick line.";

}
