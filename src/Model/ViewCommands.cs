/*
 * Declares the three routed commands the view raises. Each is created once in the static
 * constructor, shared by every instance, and handled through the bindings MainViewViewModel
 * builds.
 */
using System.Windows.Input;

namespace TEAM.Db4oManagementStudio.View.Model
{
    /// <summary>
    /// Holds all commands.
    /// </summary>
    public class ViewCommands
    {
        public static RoutedCommand SelectDatabaseCommand;
        public static RoutedCommand ExecuteQueryCommand;
        public static RoutedCommand SaveChangesCommand;
        static ViewCommands(){
            SelectDatabaseCommand = new RoutedCommand("SelectDatabase", typeof(MainViewViewModel));
            ExecuteQueryCommand = new RoutedCommand("ExecuteQuery", typeof(MainViewViewModel));
            SaveChangesCommand = new RoutedCommand("SaveChanges", typeof(MainViewViewModel));
        }
    }
}
