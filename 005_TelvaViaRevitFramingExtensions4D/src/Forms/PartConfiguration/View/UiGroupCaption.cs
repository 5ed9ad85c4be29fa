using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.PartConfiguration.View
{
    /// <summary>
    /// A group of options in a configuration tab, shown under DisplayName; hovering it shows the
    /// pictures named by DisplayImage (2D) and DisplayImageSecondary (3D).
    /// </summary>
    public class UiGroupCaption : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [XmlIgnore] public string DisplayName { get; set; } = "";
        [XmlIgnore] public string DisplayImage { get; set; }
        [XmlIgnore] public string DisplayImageSecondary { get; set; }
    }
}
