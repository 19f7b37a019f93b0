using BRALABEX.ViewModel;
using HP.SupportFramework.UI.Navigation;
using System.Windows;
using System.Windows.Controls;

namespace BRALABEX.View.Overlays
{
    public partial class WelcomeOverlay : UserControl
    {
        public WelcomeOverlay()
        {
            InitializeComponent();
            DataContext = new WelcomeVM();
        }

        private void Continue_Click(object sender, RoutedEventArgs e)
        {
            Navigator.ChangeOverlayVisibility(false);
        }
    }
}
