// Stand-in for Ac.AppApi (the maker's app host API): a tool that can be started with a UIApplication.
using Autodesk.Revit.UI;

namespace Ac.AppApi.Controllers.Interfaces
{
    public interface ISmartRevitAppWithResult
    {
        Result Start(UIApplication uiApp);
    }
}
