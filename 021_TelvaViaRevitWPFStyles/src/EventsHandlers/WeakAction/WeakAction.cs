/*
 * Wraps a delegate so that its target object is held only through a WeakReference. A delegate with
 * no target, such as a static method, is kept strongly and always runs.
 */
using System;
using System.Reflection;

namespace TelvaVia.Revit.WPFStyles.EventsHandlers.WeakAction
{
    /// <summary>
    /// An action that does not keep its target alive: once the target is collected, Execute does
    /// nothing.
    /// </summary>
    public class WeakAction<T>
    {
        private readonly WeakReference _target;
        private readonly MethodInfo _method;
        private readonly Action<T> _staticAction;

        public WeakAction(Action<T> action)
        {
            if (action.Target == null)
            {
                _staticAction = action;
            }
            else
            {
                // The method is stored as MethodInfo rather than as a delegate, because a delegate
                // would hold a strong reference to the target.
                _target = new WeakReference(action.Target);
                _method = action.Method;
            }
        }

        public void Execute(T parameter)
        {
            if (_staticAction != null)
            {
                _staticAction(parameter);
                return;
            }
            object target = _target.Target;
            if (target != null)
            {
                // Called through reflection, so any exception the method throws arrives wrapped in
                // TargetInvocationException.
                _method.Invoke(target, new object[] { parameter });
            }
        }
    }
}
