using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TelvaVia.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base
{
    /// <summary>
    /// Wraps a model for binding: a wrapper property reads and writes the model's property of the
    /// same name and tells about the change.
    /// </summary>
    public class ModelWrapper<T> : INotifyPropertyChanged
    {
        public ModelWrapper(T model)
        {
            Model = model;
        }

        public T Model { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected TValue GetValue<TValue>([CallerMemberName] string propertyName = null)
        {
            return (TValue)typeof(T).GetProperty(propertyName).GetValue(Model);
        }

        protected void SetValue<TValue>(TValue value, [CallerMemberName] string propertyName = null)
        {
            typeof(T).GetProperty(propertyName).SetValue(Model, value);
            OnPropertyChanged(propertyName);
        }
    }
}
