using HP.SupportFramework.Common.Utilities;
using HP.SupportFramework.UI.Navigation;
using System.Windows;
using System.Windows.Controls;

namespace BRALABEX.View.Overlays
{
    public partial class InformationPopUp : UserControl
    {
        public InformationPopUp()
        {
            InitializeComponent();
            Info.Text = CommonUtils.AppName + " " + CommonUtils.AppVersion;
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Navigator.ChangeOverlayVisibility(false);
        }
    }
}
