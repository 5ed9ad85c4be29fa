/*
 * A WPF Binding that always binds to the application's default Settings object in TwoWay mode, so
 * markup only has to give the setting's path.
 */
using System.Windows.Data;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    public class SettingBindingExtension : Binding
    {
        public SettingBindingExtension()
        {
            Initialize();
        }
 
        public SettingBindingExtension(string path)
                : base(path)
        {
            Initialize();
        }
 
        /// <summary>
        /// Both constructors call this, so either form gets the same source and mode.
        /// </summary>
        private void Initialize()
        {
            this.Source = Properties.Settings.Default;
            this.Mode = BindingMode.TwoWay;
        }
    }
}
