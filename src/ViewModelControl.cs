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
        /// <summary>
        /// Copies the view model's command bindings onto the parent window when there is one, so
        /// the commands work anywhere in that window.
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {

            var parentWindow = GetParentWindow();

            Control controlToSetTheCommandBindingsOn = parentWindow ?? (Control)this;

            // Only this control's own bindings are cleared; bindings added to the parent window
            // stay there.
            CommandBindings.Clear();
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
            var p = Parent;
            do
            {
                p = LogicalTreeHelper.GetParent(p);
            }
            while (p != null && p.GetType().BaseType != typeof(Window));

            return p as Window;
        }
    }
}
