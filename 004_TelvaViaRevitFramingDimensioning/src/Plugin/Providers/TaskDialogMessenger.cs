/*
 * Implements IMessenger by showing each error in a Revit task dialog.
 */
using Autodesk.Revit.UI;

namespace TelvaVia.Revit.FramingDimensioning.Plugin.Providers
{
    /// <summary>Shows messages in Revit's task dialog.</summary>
    public class TaskDialogMessenger : IMessenger
    {
        public void ShowError(string message, string caption)
        {
            // The title comes first here, so caption and message swap places.
            TaskDialog.Show(caption, message);
        }
    }
}
