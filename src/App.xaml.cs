/*
 * Creates the main view model at startup, sets it as the data context of a new MainView, and shows
 * that view as the application's main window.
 */
using System.Windows;

namespace TEAM.Db4oManagementStudio.View
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            var viewModel = new Model.MainViewViewModel();

            var view = new MainView();
            view.DataContext = viewModel;
            this.MainWindow = view;
            this.MainWindow.Show();
        }
    }
}
