using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Autodesk.Revit.UI;
using TelvaVia.Revit.FramingDimensioning.Common.Executors;

namespace TelvaVia.Revit.FramingDimensioning.Plugin.Starts
{
    /// <summary>
    /// Opens a tool's panel beside Revit: one button per action of its main view model, each run on
    /// the application. Without a view model the Smart Dimensions panel is opened, whose view model
    /// the Smart Dimensions start sets in MainViewModelFactory.
    /// </summary>
    public class OpenAsyncView : ICommandStart
    {
        private readonly BitmapImage _icon;
        private readonly IAsyncViewMainVM _mainViewModel;

        public OpenAsyncView(bool showConfigurationsFileLocationSettingsMenu, BitmapImage icon, IAsyncViewMainVM mainViewModel)
        {
            _icon = icon;
            _mainViewModel = mainViewModel;
        }

        public static Func<UIApplication, IAsyncViewMainVM> MainViewModelFactory { get; set; }

        public Result Start(UIApplication uiApp)
        {
            IAsyncViewMainVM viewModel = _mainViewModel ?? MainViewModelFactory?.Invoke(uiApp);
            if (viewModel == null)
            {
                TaskDialog.Show("Smart Dimensions", "The Smart Dimensions panel is not available.");
                return Result.Failed;
            }
            var panel = new StackPanel { Margin = new Thickness(8) };
            foreach (TaskAction action in viewModel.CreateTaskActions())
            {
                var button = new Button { Content = action.Name, Margin = new Thickness(0, 2, 0, 2), ToolTip = action.Tooltip?.ToString() };
                button.Click += (s, e) => action.Execute(uiApp);
                panel.Children.Add(button);
            }
            var window = new Window { Title = viewModel.Title, Icon = _icon, Content = panel, SizeToContent = SizeToContent.WidthAndHeight, Topmost = true };
            window.Closed += (s, e) => (viewModel as IDisposable)?.Dispose();
            window.Show();
            return Result.Succeeded;
        }
    }
}
