using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingDimensioning.Common.Executors;
using TelvaVia.Revit.FramingDimensioning.Plugin.QuickMenu;

namespace TelvaVia.Revit.FramingDimensioning.Plugin.Starts
{
    /// <summary>
    /// Opens a tool's panel beside Revit: one button per action of its main view model. Without a
    /// view model the Smart Dimensions panel is opened. The panel stays open after the command has
    /// returned, so a clicked action runs through an external event, as Revit requires.
    /// </summary>
    public class OpenAsyncView : ICommandStart
    {
        private readonly bool _showConfigurationsFileLocationSettingsMenu;
        private readonly BitmapImage _icon;
        private readonly IAsyncViewMainVM _mainViewModel;
        private readonly TaskActionEventHandler _clickedActions = new TaskActionEventHandler();

        public OpenAsyncView(bool showConfigurationsFileLocationSettingsMenu, BitmapImage icon, IAsyncViewMainVM mainViewModel)
        {
            _showConfigurationsFileLocationSettingsMenu = showConfigurationsFileLocationSettingsMenu;
            _icon = icon;
            _mainViewModel = mainViewModel;
        }

        public Result Start(UIApplication uiApp)
        {
            IAsyncViewMainVM viewModel = _mainViewModel ?? new SmartDimensionsAsyncMainViewVM(_showConfigurationsFileLocationSettingsMenu, uiApp);
            var panel = new StackPanel { Margin = new Thickness(8) };
            foreach (TaskAction action in viewModel.CreateTaskActions())
            {
                var button = new Button { Content = action.Name, Margin = new Thickness(0, 2, 0, 2), ToolTip = action.Tooltip?.ToString() };
                button.Click += (s, e) => _clickedActions.Raise(action);
                panel.Children.Add(button);
            }
            var window = new Window { Title = viewModel.Title, Icon = _icon, Content = panel, SizeToContent = SizeToContent.WidthAndHeight, Topmost = true };
            window.Closed += (s, e) =>
            {
                _clickedActions.Dispose();
                (viewModel as IDisposable)?.Dispose();
            };
            window.Show();
            return Result.Succeeded;
        }
    }
}
