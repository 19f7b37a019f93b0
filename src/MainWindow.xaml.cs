using BRALABEX.ViewModel;
using System.Windows;
using System.Windows.Input;

namespace BRALABEX
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = new MainWindowVM();
        }

        // The window has no system frame, so it is moved by its title bar.
        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
