/*
 * Holds the display data for one tree node: its name, tag, tree image, preview image and a
 * visibility flag. The constructor sets everything except visibility, which starts true. The
 * setters only store values and raise no change notification.
 */
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes;
using TelvaVia.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using TelvaVia.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;
using TelvaVia.Revit.WPFStyles.ObservableCollections;
using Prism.Events;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;


namespace TelvaVia.Revit.FramingExtensions4D.Forms
{
    public class TreeNodeInfoVM
    {
        private string _displayName;
        private string _resourceImage;
        private string _previewResourceImage;

        public string PreviewResourceImage
        {
            get
            {
                return _previewResourceImage;
            }

            set
            {
                _previewResourceImage = value;
            }
        }

        public bool IsVisible    
        {
            get
            {
                return _isVisible;
            }

            set
            {
                _isVisible = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }

            set
            {
                _displayName = value;
            }
        }

        public string ResourceImage
        {
            get
            {
                return _resourceImage;
            }

            set
            {
                _resourceImage = value;
            }
        }

        /// <summary>
        /// Nodes are visible unless a caller sets IsVisible to false.
        /// </summary>
        private bool _isVisible = true;
        public string TAG = "";
        /// <summary>
        /// The arguments are stored as given, with no checks, so nulls stay null. TAG is a public
        /// field and can be reassigned later.
        /// </summary>
        public TreeNodeInfoVM(string name, string imageResource , string tag, string previewImageResource)
        {
            _displayName = name;
            _resourceImage = imageResource;
            _previewResourceImage = previewImageResource;
            TAG = tag;
        }
    }
}
