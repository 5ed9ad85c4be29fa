using TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Autodesk.Revit.DB;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>
    /// Shows the dimensioning configurations in a window: the configurations to choose from (those
    /// given, or all in the folder) and the chosen one's settings; OK saves them.
    /// </summary>
    public static class TMainWindow2SmartAssembliesShower
    {
        public static bool? ShowSmartAssemblies(string title, Document document, string helpUrl, bool modeless, BitmapImage icon, string activeConfigurationName, Tuple<List<SmartAssembliesSettingsVM>, int> configurations)
        {
            List<SmartAssembliesSettingsVM> list = configurations?.Item1 ?? SmartAssembliesCache.GetAllDimensioningConfigsFull(document);
            if (list.Count == 0)
            {
                list.Add(SmartAssembliesSettingsVM.GetConfig());
            }
            var combo = new ComboBox { ItemsSource = list, DisplayMemberPath = nameof(SmartAssembliesSettingsVM.ConfigurationName) };
            combo.SelectedItem = list.FirstOrDefault(c => c.ConfigurationName == activeConfigurationName) ?? list[0];
            var settings = new ContentControl();
            settings.SetBinding(ContentControl.ContentProperty, new System.Windows.Data.Binding(nameof(ComboBox.SelectedItem)) { Source = combo });
            var ok = new Button { Content = "OK", MinWidth = 80, IsDefault = true, HorizontalAlignment = HorizontalAlignment.Right };
            var panel = new DockPanel { Margin = new Thickness(8) };
            DockPanel.SetDock(combo, Dock.Top);
            DockPanel.SetDock(ok, Dock.Bottom);
            panel.Children.Add(combo);
            panel.Children.Add(ok);
            panel.Children.Add(settings);
            var window = new Window { Title = title, Icon = icon, Content = panel, Width = 700, Height = 500, Tag = helpUrl };
            ok.Click += (s, e) =>
            {
                SmartAssembliesSettingsVM.Persist(list);
                if (modeless) window.Close(); else window.DialogResult = true;
            };
            if (modeless)
            {
                window.Show();
                return null;
            }
            return window.ShowDialog();
        }
    }
}
