/*
 * Common base for data models, adding nothing to property-change notification.
 */
namespace TEAM.Db4oManagementStudio.View.Model
{
    public class DataModelBase : NotifyPropertyChangedBase
    {
        public DataModelBase()
        {
        }
    }
}
