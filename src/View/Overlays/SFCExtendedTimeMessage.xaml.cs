using BRALABEX.ViewModel;
using HP.SupportFramework.UI.Navigation;
using System.Windows;
using System.Windows.Controls;

namespace BRALABEX.View.Overlays
{
    public partial class SFCExtendedTimeMessage : UserControl
    {
        private readonly MainWindowVM _vm;

        public SFCExtendedTimeMessage(MainWindowVM vm)
        {
            InitializeComponent();
            _vm = vm;
        }

        private void Continue_Click(object sender, RoutedEventArgs e)
        {
            Navigator.ChangeOverlayVisibility(false);
        }

        // Cancel turns the system file check off again.
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            _vm.ChkSystemFileCheckIsSelected = false;
            Navigator.ChangeOverlayVisibility(false);
        }
    }
}
