/*
 * Gives view models a list of command bindings for the view to attach, a Visibility property and
 * the dispatcher of the thread that created them. The constructor creates the binding lists and
 * then calls the abstract PrepareBindings. Subclasses therefore fill the lists during base
 * construction, before their own constructors run.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace TEAM.Db4oManagementStudio.View.Model
{
    /// <summary>
    /// Base for all view models.
    /// </summary>
    public abstract class ViewModelBase : NotifyPropertyChangedBase
    {
        protected readonly Dispatcher OwnerDispatcher;
        protected readonly List<CommandBinding> CommandBindingsInternal;
        protected readonly List<InputBinding> InputBindingsInternal;
        protected Visibility VisibilityInternal;

        protected abstract void PrepareBindings();

        public ViewModelBase()
        {
            Visibility = Visibility.Visible;
            CommandBindingsInternal = new List<CommandBinding>();
            InputBindingsInternal = new List<InputBinding>();
            // Captured from the creating thread, normally the UI thread, so later work can be sent
            // back to it.
            OwnerDispatcher = Dispatcher.CurrentDispatcher;

            PrepareBindings();
        }

        public IEnumerable<CommandBinding> CommandBindings
        {
            get { return CommandBindingsInternal; }
        }

        public IEnumerable<InputBinding> InputBindings
        {
            get { return InputBindingsInternal; }
        }


        public Visibility Visibility
        {
            get { return VisibilityInternal; }
            protected set { Assign(value, ref VisibilityInternal, () => Visibility); }
        }


        /// <summary>
        /// By default it simply invokes the supplied 'action' code for the owner dispatcher.
        /// Overriding this method is not mandatory.
        /// </summary>
        /// <param name="action"></param>
        protected virtual void ExecuteInOwnerDispatcher(System.Action action)
        {
            // Invoke blocks the caller until the action has run on the owner thread.
            OwnerDispatcher.Invoke(action);
        }

    }
}
