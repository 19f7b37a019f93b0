using BRALABEX.Model;
using HP.SupportFramework.UI.ViewModel;

namespace BRALABEX.ViewModel
{
    /// <summary>
    /// View model of the welcome overlay. Its "don't show again" choice is kept in the settings
    /// file, so the next start reads it.
    /// </summary>
    public class WelcomeVM : ViewModelBase
    {
        public bool IsHideWelcome
        {
            get { return BRALABEXSettings.ReadSetting("IsHideWelcome") == "True"; }
            set
            {
                BRALABEXSettings.WriteSetting("IsHideWelcome", value.ToString());
                OnPropertyChanged("IsHideWelcome");
            }
        }
    }
}
