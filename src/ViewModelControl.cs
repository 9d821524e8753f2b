/*
 * When its content is a view model, moves that view model's command bindings onto the enclosing
 * window, or onto this control if no window is found. Commands raised anywhere in the window then
 * reach the view model's handlers. The old content's bindings are removed first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace TEAM.Db4oManagementStudio.View
{
    /// <summary>
    /// Base class for all controls that contain a respective 'ViewModel'.
    /// </summary>
    public class ViewModelControl : ContentControl
    {
        protected override void OnContentChanged(object oldContent, object newContent)
        {

            var parentWindow = GetParentWindow();

            // The window is looked up when the content changes; outside a window the bindings stay
            // on this control.
            Control controlToSetTheCommandBindingsOn = parentWindow ?? (Control)this;

            // The old view model's bindings are taken off the window or this control.
            CommandBindings.Clear();
            var oldViewModelBase = oldContent as Model.ViewModelBase;
            if (oldViewModelBase != null)
            {
                foreach (var commandBinding in oldViewModelBase.CommandBindings)
                {
                    controlToSetTheCommandBindingsOn.CommandBindings.Remove(commandBinding);
                }
            }
            var viewModelBase = newContent as Model.ViewModelBase;
            if (viewModelBase != null)
            {
                foreach (var commandBinding in viewModelBase.CommandBindings)
                {
                    controlToSetTheCommandBindingsOn.CommandBindings.Add(commandBinding);
                }
            }

            base.OnContentChanged(oldContent, newContent);

        }


        private Window GetParentWindow()
        {
            DependencyObject p = this;
            do
            {
                // Stops at an element whose direct base class is Window, as with MainView, or at
                // the top of the tree.
                p = LogicalTreeHelper.GetParent(p);
            }
            while (p != null && p.GetType().BaseType != typeof(Window));

            return p as Window;
        }
    }
}
