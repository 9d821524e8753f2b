/*
 * Supplies change notification for data binding, taking the property name from a lambda such as ()
 * => Value instead of from a string.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace TEAM.Db4oManagementStudio.View.Model
{
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            var eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(((MemberExpression)(propertyExpression.Body)).Member.Name));
            }
        }

        protected void Assign<T>(T newValue, ref T variable, Expression<Func<T>> propertyExpression)
        {
            // A null current value always counts as a change, so assigning null to a null property
            // still raises the event.
            if (variable == null || !variable.Equals(newValue))
            {
                variable = newValue;
                OnPropertyChanged(propertyExpression);
            }
        }
    }
}
