using System.Windows;

namespace TEAM.Db4oManagementStudio.View
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : Window {
        public MainView() {
            // Builds the window from MainView.xaml.
            InitializeComponent();
        }
    }
}
