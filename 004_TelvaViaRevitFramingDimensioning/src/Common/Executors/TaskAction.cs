using System;
using Autodesk.Revit.UI;
using TelvaVia.Revit.WPFStyles.Controls;

namespace TelvaVia.Revit.FramingDimensioning.Common.Executors
{
    /// <summary>
    /// One action of a tool's menu: what it runs on the application, its caption, the group it is
    /// shown in and its tooltip.
    /// </summary>
    public class TaskAction
    {
        private readonly Action<UIApplication> _action;

        public TaskAction(Action<UIApplication> action, string name, string group, CustomTooltip tooltip)
        {
            _action = action;
            Name = name;
            Group = group;
            Tooltip = tooltip;
        }

        public string Name { get; }
        public string Group { get; }
        public CustomTooltip Tooltip { get; }

        public void Execute(UIApplication uiApp)
        {
            _action(uiApp);
        }
    }
}
