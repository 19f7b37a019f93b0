using HP.SupportFramework.UI.Navigation;
using System.Windows;
using System.Windows.Controls;

namespace BRALABEX.View.Overlays
{
    public partial class WebBrowserValidationPopUp : UserControl
    {
        public WebBrowserValidationPopUp()
        {
            InitializeComponent();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            Navigator.ChangeOverlayVisibility(false);
        }
    }
}
