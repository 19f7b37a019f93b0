/*
 * Drives the main tune-up window and its runs. The constructor wires commands and overlay events
 * and, in silent mode, applies the command-line options and starts a run at once.
 * OptimizeButtonClick counts the run, recreates the XML log and calls ExecuteOptimization. That
 * method resets the step flags, builds an ordered list of step numbers, registers each with the
 * shared state-data handler and starts a worker thread. The thread runs the steps in turn through
 * CallAction delegates, then OnPerformanceActionsComplete stores the result and either exits or
 * re-enables the controls. HandleAppExit reads the same thread and start time to hold off closing
 * during a system file check.
 */
using HP.SupportFramework.Localization;
using HP.SupportFramework.Common.Utilities;
using HP.SupportFramework.UI.Navigation;
using HP.SupportFramework.UI.ViewModel;
using BRALABEX.Utils;
using BRALABEX.Model;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.Generic;
using BRALABEX.View.Overlays;
using System.Windows.Controls;
using HP.OCF.StateData;


namespace BRALABEX.ViewModel
{
    /// <summary>
    /// View Model for the MainWindow
    /// </summary>
    public class MainWindowVM : ViewModelBase
    {
        //used for logging
        private static LogWriter LogWrite = new LogWriter();

        //executions times for xml file reporting
        static int _executionTimes = 0;
        /// <summary>
        /// Delegate that points to the different actions that will call the clean up
        /// </summary>
        /// <param name="obj">main window ViewModel</param>
        /// <param name="percentageParameter">Percentage of the action that is being executed</param>
        /// <returns></returns>
        public delegate int CallAction(MainWindowVM obj, int percentageParameter, StateDataHandler sdHandler);


        /// <summary>
        /// Starts true. HandleNavigationEvent reads it, and a false value there makes the product
        /// information visible even outside advanced mode.
        /// </summary>
        static bool ishpsainstalled = true;
    
        #region User Data members
        /// <summary>
        /// propert to take care of the state of the main window
        /// </summary>
        private bool _isMainWindowEnabled = true;

        /// <summary>
        /// Null until set. The MainWindowTitle getter replaces a null or empty value with a fixed
        /// title on first read.
        /// </summary>
        private string _mainwindowtitle = null;

        /// <summary>
        /// ExecuteOptimization creates this start delegate and thread afresh for each run.
        /// HandleAppExit checks thread.IsAlive to tell whether a run is still in progress.
        /// </summary>
        public ThreadStart tStart;
        public Thread thread ;
        /// <summary>
        /// Set right after the worker thread starts. HandleAppExit compares it with the current
        /// time and allows killing a system file check only after more than an hour.
        /// </summary>
        public DateTime executionStartTime ;
        
        #endregion

        #region Commands

        /// <summary>
        /// The constructor builds each bound command as a RelayCommand over the handler methods
        /// below, so the view has working commands as soon as the view model exists.
        /// </summary>
        public ICommand CloseApp { get; set; }
        public ICommand DispAboutCommand { get; set; }

        private ICommand m_FeedbackCommand;
        public ICommand FeedbackCommand { get { return m_FeedbackCommand; } set { m_FeedbackCommand = value; } }


        public ICommand OptimizeButtonCommand { get; set; }
        public ICommand AboutInfoCommand { get; set; }

        #endregion
        /// <summary>
        /// Settings object shared by the whole view model. It supplies the last-run text, system
        /// details, translated strings and image path, and OnPerformanceActionsComplete writes
        /// LastOptimized back to it.
        /// </summary>
        public BRALABEXSettings HCSettings = new BRALABEXSettings();
        
        #region Constructor and Methods
        /// <summary>
        /// Constructor of the MainWindowVM
        /// </summary>
        public MainWindowVM()
        {
            //Initialize reporting agent
            CommonUtils.ReportingAgent = new DataReporting();

            // The reporting agent assigned above must exist before any run or exit, because
            // OptimizeButtonClick adds tracking to it and HandleAppExit sends its report. When
            // IsHideWelcome is true the overlay starts collapsed; otherwise it is shown, and
            // OverlayContent falls back to the welcome overlay because nothing else has been set
            // yet.
            if (new WelcomeVM().IsHideWelcome) //if first start - show welcome page
                IsOverlayVisible = Visibility.Collapsed;  //else we are hiding the welcome page and showing the main page
            else
                IsOverlayVisible = Visibility.Visible;


            // The window starts visible; silent mode further down hides it again.
            IsMainWindowVisible = Visibility.Visible;

            CloseApp = new RelayCommand(HandleAppExit);
            DispAboutCommand = new RelayCommand(HandleAboutCommand);
            FeedbackCommand = new RelayCommand(HandleFeedbackCommand);
            OptimizeButtonCommand = new RelayCommand(OptimizeButtonClick);
            AboutInfoCommand = new RelayCommand(HandleAboutInfoCommand);

            // LastOptimized holds the '+'-joined stamp that OnPerformanceActionsComplete writes.
            // An empty string means no earlier run, so the label stays hidden rather than showing
            // a blank value.
            LastOptimizedValue = HCSettings.LastOptimized;

            if (LastOptimizedValue.Length == 0)
            {
                IsLastOptimizedVisible = Visibility.Hidden;
            }
            else
            {
                IsLastOptimizedVisible = Visibility.Visible;
            }

            //subscribing to the event
            Navigator.OverlayVisibilityChanged += HandleOverlayVisibilityChanged;
            // Other screens change the overlay through these Navigator events. The handlers take
            // the event's sender as the new overlay content or visibility.
            Navigator.OverlayContentChanged += HandleOverlayContentChanged;
            Navigator.OverlayContentChanged += HandleNavigationEvent;

            // Fills the HCSettings fields that ProductName, OperatingSystem and ComputerImage copy
            // lazily. Those getters return empty and retry on each read until the matching setting
            // is non-empty.
            HCSettings.getSysInformation();
            OptimizeButtonText = HCSettings.getResourceTranslation("OptimizeBtnTitle");

            // Silent mode runs without user interaction. The overlay is collapsed, the window is
            // hidden and disabled, the command-line optional tasks are applied, and a run starts
            // directly from the constructor with a null sender.
            if (CommandLineParser.IsSilentMode)
            {
                this.IsOverlayVisible = Visibility.Collapsed;
                this.IsMainWindowVisible = Visibility.Hidden;
                IsMainWindowEnabled = false;

                // The option string is parsed only when present. If it is rejected, no optional
                // checkbox is set and the run still goes ahead with the two required steps.
                if (!string.IsNullOrEmpty(CommandLineParser.OptionalTasks))
                {
                    CheckAndEnableOptionalTasks();
                }

                // Runs synchronously only up to the point where the worker thread starts, so
                // construction returns while the steps still run in the background.
                OptimizeButtonClick(null);
            }
        }
        
        /// <summary>
        /// Method to handle overlay content changed.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="args">The event data</param>
        private void HandleOverlayContentChanged(object sender, EventArgs args)
        {
            // The event passes the new overlay control as the sender rather than in the event
            // arguments. A sender that is not a UserControl is ignored and the current overlay
            // stays.
            if (sender is UserControl)
            {
                this.OverlayContent = (UserControl)sender;
            }
        }
        /// <summary>
        /// Method to Handle Overlay visibility changed 
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="args">The event data</param>
        private void HandleOverlayVisibilityChanged(object sender, EventArgs args)
        {
            // Here the sender is a boxed bool: true shows the overlay and false collapses it. A
            // non-bool sender leaves the visibility unchanged.
            if (sender is bool)
            {
                if (Convert.ToBoolean(sender))
                {
                    this.IsOverlayVisible = Visibility.Visible;
                }
                else
                {
                    this.IsOverlayVisible = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Method to Handle About Command
        /// </summary>
        /// <param name="sender">sender object</param>
        public void HandleAboutCommand(object sender)
        {
            // The viewer path is the Program Files folder, plus the folder name returned by
            // CommonUtils.GetHPPath, plus a fixed subpath to the viewer executable.
            string viewerLocation = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\" + CommonUtils.GetHPPath() + "\\HP Support Framework\\"
                                    + "Resources\\HPSFViewer.exe";
            string locale = CommonUtils.UILanguage();
            // The arguments name the help content and the localized HTML folder for the current UI
            // language, quoted so that spaces in the app path survive. The app name and version
            // follow as key=value pairs.
            string args = "CyneVan_FAQ \"" + CommonUtils.AppPath + "\\Resources\\HTML\\" + locale + "\" ResourceName="
                          + CommonUtils.AppName + " version=" + CommonUtils.AppVersion;

            if (DebugLog.IsDebug)
                DebugLog.LogDebugMessage("Launching xml viewer: " + viewerLocation + " " + args, DebugLog.IndentType.None);

            // Launch failures, such as a missing viewer executable, are caught and only written to
            // the debug log, so the About command does not throw into the UI.
            try
            {
                Process.Start(viewerLocation, args);
            }
            catch (Exception ex)
            {
                if (DebugLog.IsDebug)
                    DebugLog.LogDebugMessage("Exception when click About :" + Environment.NewLine + ex.ToString(), DebugLog.IndentType.None);
            }
         }

        /// <summary>
        /// Method to Handle Feedback Command
        /// </summary>
        /// <param name="sender">sender object</param>
        public void HandleFeedbackCommand(object sender)
        {
            LaunchCF(sender);
        }

        private int m_FeedbackContext;
        /// <summary>
        /// property to set context on what liks we are using
        /// 0-Default Link, 1- About Link
        /// </summary>
        public int FeedbackContext
        {
            get { return m_FeedbackContext; }
            set
            {
                m_FeedbackContext = value;
                OnPropertyChanged("FeedbackContext");
            }
        }

        /// <summary>
        /// Method to Handle App exit
        /// </summary>
        /// <param name="sender">sender object</param>
        private void HandleAppExit(object sender)
        {
            // Closing is delayed only while a run is in progress and a system file check was
            // selected. The whole body is wrapped, so a failure in sending the report or exiting
            // does not escape the command.
            try
            {
                bool closeApplication = true;
                // Example: a run with system file check that started 30 minutes ago keeps the app
                // open and shows the prevent-close message. Once more than an hour has passed, the
                // check is killed, closeApplication stays true and the process exits right after
                // the message is set.
                if (thread != null && thread.IsAlive && ChkSystemFileCheckIsSelected)
                {
                    if (executionStartTime.AddHours(1) < DateTime.Now)
                    {
                        SystemFileChecker.KillSfc();
                    }
                    else
                    {
                        closeApplication = false;                        
                    }         
                    OverlayContent = new SFCPreventCloseMessage() { Visibility = Visibility.Visible };
                    IsOverlayVisible = Visibility.Visible;
                }
                if (closeApplication)
                {
                    // The final report is sent before Environment.Exit, which ends the whole
                    // process, including a running worker thread, and does not return.
                    if (DebugLog.IsDebug)
                        DebugLog.LogDebugMessage("============End session============\r\n", DebugLog.IndentType.None);
                    CommonUtils.ReportingAgent.SendReportData("CyneVan", "0");
                    Environment.Exit(0);
                }
            }           
            catch (Exception)
            {
            }
        }

        public void HandleWindowClosing(object sender)
        {

        }

        /// <summary>
        /// Opens feedback through HCSettings and then ends the process. Any exception from either
        /// call is swallowed.
        /// </summary>
        private void LaunchCF(Object param)
        {
            try
            {
                HCSettings.launchFeedback();
                Environment.Exit(0);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Ends the process with exit code 0; the catch keeps any exception from reaching the
        /// caller.
        /// </summary>
        private void CancellApp(Object param)
        {
            try
            {
                Environment.Exit(0);
            }
            catch
            {                
            }
        }
        /// <summary>
        /// Method to set the product information visibility and reset the service mode flag for OPK
        /// </summary>
        /// <param name="sender">sender object</param>
        public void HandleNavigationEvent(object sender, EventArgs args)
        {
            // Acts only for UserControl senders. Advanced mode, read from the application-wide
            // Properties bag, takes priority; next, a false ishpsainstalled also shows product
            // information; otherwise it is hidden. A value in the bag that is not a bool makes the
            // cast throw, and the outer catch swallows it.
            try
            {
                if (sender is UserControl)
                {
                    if (Application.Current.Properties["advancedMode"] != null && (bool)Application.Current.Properties["advancedMode"])
                    {
                        IsProductInformationVisible = true;
                    }
                    else if (ishpsainstalled == false)
                    {
                        //Check if HPSA is installed 
                        IsProductInformationVisible = true;
                    }
                    else
                    {
                        IsProductInformationVisible = false;
                    }
                    //Check to see if OPK is coming through. If yes, then reset the service mode flag
                    try
                    {

                        // A true serviceModeUI flag is cleared on the first UserControl
                        // navigation. Its own try keeps a bad value in the bag from skipping the
                        // visibility already set above.
                        if (Application.Current.Properties["serviceModeUI"] != null && (bool)Application.Current.Properties["serviceModeUI"])
                        {
                            Application.Current.Properties["serviceModeUI"] = false;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region UI Data Members

        /// <summary>
        /// Property for MainwindowTitle
        /// </summary>
        public string MainWindowTitle
        {
            get
            {
                // Empty and null are both replaced, so assigning an empty title brings back the
                // default on the next read rather than showing a blank caption.
                if (string.IsNullOrEmpty(_mainwindowtitle))
                {
                    _mainwindowtitle = "HP Performance and Tune Up";
                }
                return _mainwindowtitle;
            }

            set
            {
                _mainwindowtitle = value;
                OnPropertyChanged("MainWindowTitle");
            }

        }

        /// <summary>
        /// Unlike the checkbox and enable properties, this and the other plain visibility setters
        /// raise a change notification even when the value is unchanged.
        /// </summary>
        private Visibility _isMainwindowVisible;
        /// <summary>
        /// Property for MainWindow visibility
        /// </summary>
        public Visibility IsMainWindowVisible
        {
            get { return _isMainwindowVisible; }
            set
            {
                _isMainwindowVisible = value;
                OnPropertyChanged("IsMainWindowVisible");
            }
        }

        /// <summary>
        /// The methods here that create an overlay (the prevent-close message, the SFC time
        /// message, the browser warning and the info pop-up) also set this to Visible so the new
        /// content is seen.
        /// </summary>
        private Visibility _overlayvisible;
        /// <summary>
        /// Property for overlayvisibile
        /// </summary>
        public Visibility IsOverlayVisible
        {
            get { return _overlayvisible; }
            set
            {
                _overlayvisible = value;
                OnPropertyChanged("IsOverlayVisible");
            }
        }

        private string productname;
        /// <summary>
        /// Property for Product Name
        /// </summary>
        public string ProductName
        {
            get
            {
                // Copied from HCSettings.pName on the first read once that value is non-empty.
                // After that the cached value wins even if the setting changes, and setting this
                // property overrides it.
                if (string.IsNullOrEmpty(productname) && !String.IsNullOrEmpty(HCSettings.pName))
                {
                    productname = HCSettings.pName;
                }
                return productname;
            }
            set
            {
                productname = value;
                OnPropertyChanged("ProductName");
            }
        }


        private string clickheretocopytooltip;
        /// <summary>
        /// Property for Click here to copy
        /// </summary>
        public string ClickHeretoCopytooltip
        {
            get
            {
                // Fetched from the translations on first read and cached. An empty translation is
                // looked up again on each read.
                if (string.IsNullOrEmpty(clickheretocopytooltip))
                {
                    clickheretocopytooltip = Translations.Instance.GetTranslationFromKey("GLB_ClickToCopy");
                }
                return clickheretocopytooltip;
            }
            set
            {
                clickheretocopytooltip = value;
                OnPropertyChanged("ClickHeretoCopytooltip");
            }
        }
        private bool isproductinfovisible;
        /// <summary>
        /// Property for Product Information visibility
        /// </summary>
        public bool IsProductInformationVisible
        {
            get
            {
                return isproductinfovisible;
            }
            set
            {
                isproductinfovisible = value;
                OnPropertyChanged("IsProductInformationVisible");
            }
        }
        private string _operatingsystem;
        /// <summary>
        /// Property for Operating System
        /// </summary>
        public string OperatingSystem
        {
            get
            {
                // Takes only the text before the first '|' of HCSettings.operatingSystem. For
                // example, 'A|B|C' yields 'A', and a value with no '|' is used whole.
                if (string.IsNullOrEmpty(_operatingsystem) && !string.IsNullOrEmpty(HCSettings.operatingSystem))
                {
                    _operatingsystem = HCSettings.operatingSystem.Split('|')[0];
                }
                return _operatingsystem;
            }
            set
            {
                _operatingsystem = value;
                OnPropertyChanged("OperatingSystem");
            }
        }

        /// <summary>
        /// The checkbox setters return early on an unchanged value, so no notification is raised
        /// and, for the next two properties, no overlay is shown again.
        /// </summary>
        private bool _chkEmptyRecycleBinIsSelected;
        /// <summary>
        /// property for Empty recycle bin
        /// </summary>
        public bool ChkEmptyRecycleBinIsSelected
        {
            get
            {
                return _chkEmptyRecycleBinIsSelected;
            }
            set
            {
                if (_chkEmptyRecycleBinIsSelected == value)
                    return;
                _chkEmptyRecycleBinIsSelected = value;
                OnPropertyChanged("ChkEmptyRecycleBinIsSelected");
            }
        }

        private bool _chkSystemFileCheckIsSelected;
        /// <summary>
        /// property for System File Check
        /// </summary>
        public bool ChkSystemFileCheckIsSelected
        {
            get
            {
                return _chkSystemFileCheckIsSelected;
            }
            set
            {
                // The early return matters here: setting true again would otherwise push a fresh
                // extended-time message over the current overlay.
                if (_chkSystemFileCheckIsSelected == value)
                    return;
                _chkSystemFileCheckIsSelected = value;
                OnPropertyChanged("ChkSystemFileCheckIsSelected");
                // Turning the check on shows the extended-time label and an overlay message that
                // receives this view model. Turning it off only hides the label and leaves any
                // open overlay alone.
                if (_chkSystemFileCheckIsSelected)
                {
                    IsVisibleSFCTimeExtendedLabel = Visibility.Visible;
                    this.OverlayContent = new SFCExtendedTimeMessage(this) { Visibility = Visibility.Visible };
                    this.IsOverlayVisible = Visibility.Visible;
                }
                else
                {
                    IsVisibleSFCTimeExtendedLabel = Visibility.Hidden;
                }

            }
        }

        private bool _chkClearBrowserCheckIsSelected;
        /// <summary>
        /// property for Clear Browser
        /// </summary>
        public bool ChkClearBrowserCheckIsSelected
        {
            get
            {
                return _chkClearBrowserCheckIsSelected;
            }
            set
            {
                if (_chkClearBrowserCheckIsSelected == value)
                    return;
                _chkClearBrowserCheckIsSelected = value;
                OnPropertyChanged("ChkClearBrowserCheckIsSelected");
                // The warning pop-up appears only when the box is turned on while a browser is
                // running; unchecking, or checking with no browser open, shows nothing. This also
                // fires when silent mode sets the box from the command line.
                if (_chkClearBrowserCheckIsSelected && WebBrowsers.AnyWebBrowserRunning())
                {
                    this.OverlayContent = new WebBrowserValidationPopUp() { Visibility = Visibility.Visible };
                    this.IsOverlayVisible = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Property for Main Window (set to false when execution is taking place)
        /// </summary>
        public bool IsMainWindowEnabled
        {
            // Set to false only by the constructor in silent mode. During a normal run, the button
            // and the optional checkboxes are disabled instead through their own flags.
            get { return _isMainWindowEnabled; }
            set
            {
                if (_isMainWindowEnabled == value)
                    return;
                _isMainWindowEnabled = value;
                OnPropertyChanged("IsMainWindowEnabled");
            }
        }



        /// <summary>
        /// Holds the overall progress from 0 to 100. It is reset to 0 at the start of each run and
        /// forced to 100 at the end of a visible run, because the per-step shares are rounded down.
        /// </summary>
        private int _progressBarValue;
        /// <summary>
        /// deal with the progress bar
        /// </summary>
        public int ProgressBarValue
        {
            get
            {
                return _progressBarValue;
            }
            set
            {
                _progressBarValue = value;
                OnPropertyChanged("ProgressBarValue");
            }

        }

        /// <summary>
        /// Row index of the recycle-bin step in the progress grid. ExecuteOptimization sets it to
        /// that step's position in the run list.
        /// </summary>
        private int _recycleBinGridRowPostion;
        /// <summary>
        /// property for empty recycle bin row position
        /// </summary>
        public int RecycleBinGridRowPostion
        {
            get
            {
                return _recycleBinGridRowPostion;
            }
            set
            {
                _recycleBinGridRowPostion = value;
                OnPropertyChanged("RecycleBinGridRowPostion");
            }
        }

        /// <summary>
        /// Row index of the system file check step. When that step is selected it always lands on
        /// row 2, because it follows the two required steps.
        /// </summary>
        private int _systemFileCheckGridRowPostion;
        /// <summary>
        /// property for system file checker row postion
        /// </summary>
        public int SystemFileCheckGridRowPostion
        {
            get
            {
                return _systemFileCheckGridRowPostion;
            }
            set
            {
                _systemFileCheckGridRowPostion = value;
                OnPropertyChanged("SystemFileCheckGridRowPostion");
            }
        }

        /// <summary>
        /// Row index of the browser step. It is 2, 3 or 4 depending on how many optional steps
        /// before it were selected.
        /// </summary>
        private int _clearBrowserGridRowPosition;
        /// <summary>
        /// property for clear browesers row position
        /// </summary>
        public int ClearBrowserGridRowPosition
        {
            get
            {
                return _clearBrowserGridRowPosition;
            }
            set
            {
                _clearBrowserGridRowPosition = value;
                OnPropertyChanged("ClearBrowserGridRowPosition");
            }
        }

        /// <summary>
        /// Opacity for the main content, starting fully opaque at 1.0.
        /// </summary>
        private double _mainContentOpacity = 1.00d;
        /// <summary>
        /// property for the main content opacity
        /// </summary>
        public double MainContentOpacity
        {
            get
            {
                return _mainContentOpacity;
            }
            set
            {
                _mainContentOpacity = value;
                OnPropertyChanged("MainContentOpacity");
            }
        }

        string _computerImage;
        /// <summary>
        /// property for the computer image location
        /// </summary>
        public string ComputerImage
        {
            get
            {
                // Lazily copied from HCSettings.computerImage, the same way ProductName is filled.
                if (string.IsNullOrEmpty(_computerImage) && !string.IsNullOrEmpty(HCSettings.computerImage))
                {
                    _computerImage = HCSettings.computerImage;
                }
                return _computerImage;
            }
            set
            {
                _computerImage = value;
                OnPropertyChanged("ComputerImage");
            }
        }

        /// <summary>
        /// Each step has five visibility flags, all Hidden by default. Wait shows while the step is
        /// queued, Active while it runs, Static when it ended with code 1 and Error for any other
        /// code. LabelAction shows the step's text for the whole run, and ResetBindingProperties
        /// hides all five before each run.
        /// </summary>
        private Visibility _isTempFilesActiveImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for the temporary files while executing
        /// </summary>
        public Visibility IsTempFilesActiveImageVisible
        {
            get
            {
                return _isTempFilesActiveImageVisible;
            }
            set
            {
                _isTempFilesActiveImageVisible = value;
                OnPropertyChanged("IsTempFilesActiveImageVisible");
            }
        }

        private Visibility _isTempFilesStaticImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for temporary files static image
        /// </summary>
        public Visibility IsTempFilesStaticImageVisible
        {
            get
            {
                return _isTempFilesStaticImageVisible;
            }
            set
            {
                _isTempFilesStaticImageVisible = value;
                OnPropertyChanged("IsTempFilesStaticImageVisible");
            }
        }

        private Visibility _isTempFilesWaitImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for temporary files wait image 
        /// </summary>
        public Visibility IsTempFilesWaitImageVisible
        {
            get
            {
                return _isTempFilesWaitImageVisible;
            }
            set
            {
                _isTempFilesWaitImageVisible = value;
                OnPropertyChanged("IsTempFilesWaitImageVisible");
            }
        }

        private Visibility _isTempFilesErrorImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for temporary files error image
        /// </summary>
        public Visibility IsTempFilesErrorImageVisible
        {
            get
            {
                return _isTempFilesErrorImageVisible;
            }
            set
            {
                _isTempFilesErrorImageVisible = value;
                OnPropertyChanged("IsTempFilesErrorImageVisible");
            }
        }

        private Visibility _isTempFilesLabelActionVisible = Visibility.Hidden;
        /// <summary>
        /// property for temporary files label visibility 
        /// </summary>
        public Visibility IsTempFilesLabelActionVisible
        {
            get
            {
                return _isTempFilesLabelActionVisible;
            }
            set
            {
                _isTempFilesLabelActionVisible = value;
                OnPropertyChanged("IsTempFilesLabelActionVisible");
            }
        }

        /// <summary>
        /// Prefetch uses the same five-flag scheme as temporary files. Prefetch is also always part
        /// of a run, so these flags change on every optimization.
        /// </summary>
        private Visibility _isPrefetchFilesActiveImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for prefetch files active image
        /// </summary>
        public Visibility IsPrefetchFilesActiveImageVisible
        {
            get
            {
                return _isPrefetchFilesActiveImageVisible;
            }
            set
            {
                _isPrefetchFilesActiveImageVisible = value;
                OnPropertyChanged("IsPrefetchFilesActiveImageVisible");
            }
        }

        private Visibility _isPrefetchFilesStaticImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for the prefetch files static image
        /// </summary>
        public Visibility IsPrefetchFilesStaticImageVisible
        {
            get
            {
                return _isPrefetchFilesStaticImageVisible;
            }
            set
            {
                _isPrefetchFilesStaticImageVisible = value;
                OnPropertyChanged("IsPrefetchFilesStaticImageVisible");
            }
        }

        private Visibility _isPrefetchFilesWaitImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for prefetch files wait image
        /// </summary>
        public Visibility IsPrefetchFilesWaitImageVisible
        {
            get
            {
                return _isPrefetchFilesWaitImageVisible;
            }
            set
            {
                _isPrefetchFilesWaitImageVisible = value;
                OnPropertyChanged("IsPrefetchFilesWaitImageVisible");
            }
        }

        private Visibility _isPrefetchFilesErrorImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for the prefetch files error image
        /// </summary>
        public Visibility IsPrefetchFilesErrorImageVisible
        {
            get
            {
                return _isPrefetchFilesErrorImageVisible;
            }
            set
            {
                _isPrefetchFilesErrorImageVisible = value;
                OnPropertyChanged("IsPrefetchFilesErrorImageVisible");
            }
        }

        private Visibility _isPrefetchFilesLabelActionVisible = Visibility.Hidden;
        /// <summary>
        /// property for the prefetch files label visibility
        /// </summary>
        public Visibility IsPrefetchFilesLabelActionVisible
        {
            get
            {
                return _isPrefetchFilesLabelActionVisible;
            }
            set
            {
                _isPrefetchFilesLabelActionVisible = value;
                OnPropertyChanged("IsPrefetchFilesLabelActionVisible");
            }
        }


        /// <summary>
        /// Recycle-bin flags follow the same scheme but change only when that box was checked. The
        /// step's grid row comes from RecycleBinGridRowPostion.
        /// </summary>
        private Visibility _isRecycleBinActiveImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for empty recycle bin active image visibility
        /// </summary>
        public Visibility IsRecycleBinActiveImageVisible
        {
            get
            {
                return _isRecycleBinActiveImageVisible;
            }
            set
            {
                _isRecycleBinActiveImageVisible = value;
                OnPropertyChanged("IsRecycleBinActiveImageVisible");
            }
        }

        private Visibility _isRecycleBinStaticImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for the empty recycle bin static image
        /// </summary>
        public Visibility IsRecycleBinStaticImageVisible
        {
            get
            {
                return _isRecycleBinStaticImageVisible;
            }
            set
            {
                _isRecycleBinStaticImageVisible = value;
                OnPropertyChanged("IsRecycleBinStaticImageVisible");
            }
        }

        private Visibility _isRecycleBinWaitImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for empty recycle bin wait image
        /// </summary>
        public Visibility IsRecycleBinWaitImageVisible
        {
            get
            {
                return _isRecycleBinWaitImageVisible;
            }
            set
            {
                _isRecycleBinWaitImageVisible = value;
                OnPropertyChanged("IsRecycleBinWaitImageVisible");
            }
        }

        private Visibility _isRecycleBinErrorImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for empty recycle bin error image
        /// </summary>
        public Visibility IsRecycleBinErrorImageVisible
        {
            get
            {
                return _isRecycleBinErrorImageVisible;
            }
            set
            {
                _isRecycleBinErrorImageVisible = value;
                OnPropertyChanged("IsRecycleBinErrorImageVisible");
            }
        }

        private Visibility _isRecycleBinLabelActionVisible = Visibility.Hidden;
        /// <summary>
        /// property for empty recycle bin label visibility
        /// </summary>
        public Visibility IsRecycleBinLabelActionVisible
        {
            get
            {
                return _isRecycleBinLabelActionVisible;
            }
            set
            {
                _isRecycleBinLabelActionVisible = value;
                OnPropertyChanged("IsRecycleBinLabelActionVisible");
            }
        }

        /// <summary>
        /// System file check flags follow the same scheme. This step is queued before the recycle
        /// bin and browser steps whenever it is selected.
        /// </summary>
        private Visibility _isSystemFileCheckActiveImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for system file checkater active image 
        /// </summary>
        public Visibility IsSystemFileCheckActiveImageVisible
        {
            get
            {
                return _isSystemFileCheckActiveImageVisible;
            }
            set
            {
                _isSystemFileCheckActiveImageVisible = value;
                OnPropertyChanged("IsSystemFileCheckActiveImageVisible");
            }
        }

        private Visibility _isSystemFileCheckStaticImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for system file checker static image
        /// </summary>
        public Visibility IsSystemFileCheckStaticImageVisible
        {
            get
            {
                return _isSystemFileCheckStaticImageVisible;
            }
            set
            {
                _isSystemFileCheckStaticImageVisible = value;
                OnPropertyChanged("IsSystemFileCheckStaticImageVisible");
            }
        }

        private Visibility _isSystemFileCheckWaitImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for system file checker wait image
        /// </summary>
        public Visibility IsSystemFileCheckWaitImageVisible
        {
            get
            {
                return _isSystemFileCheckWaitImageVisible;
            }
            set
            {
                _isSystemFileCheckWaitImageVisible = value;
                OnPropertyChanged("IsSystemFileCheckWaitImageVisible");
            }
        }

        private Visibility _isSystemFileCheckErrorImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for system file checker error image
        /// </summary>
        public Visibility IsSystemFileCheckErrorImageVisible
        {
            get
            {
                return _isSystemFileCheckErrorImageVisible;
            }
            set
            {
                _isSystemFileCheckErrorImageVisible = value;
                OnPropertyChanged("IsSystemFileCheckErrorImageVisible");
            }
        }

        private Visibility _isSystemFileCheckLabelActionVisible = Visibility.Hidden;
        /// <summary>
        /// property for system file checker label visibility
        /// </summary>
        public Visibility IsSystemFileCheckLabelActionVisible
        {
            get
            {
                return _isSystemFileCheckLabelActionVisible;
            }
            set
            {
                _isSystemFileCheckLabelActionVisible = value;
                OnPropertyChanged("IsSystemFileCheckLabelActionVisible");
            }
        }

        /// <summary>
        /// Browser flags follow the same scheme. When selected, this step always runs last.
        /// </summary>
        private Visibility _isClearBrowserActiveImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for clear web browser active image
        /// </summary>
        public Visibility IsClearBrowserActiveImageVisible
        {
            get
            {
                return _isClearBrowserActiveImageVisible;
            }
            set
            {
                _isClearBrowserActiveImageVisible = value;
                OnPropertyChanged("IsClearBrowserActiveImageVisible");
            }
        }

        private Visibility _isClearBrowserStaticImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for clear web browser static image
        /// </summary>
        public Visibility IsClearBrowserStaticImageVisible
        {
            get
            {
                return _isClearBrowserStaticImageVisible;
            }
            set
            {
                _isClearBrowserStaticImageVisible = value;
                OnPropertyChanged("IsClearBrowserStaticImageVisible");
            }
        }

        private Visibility _isClearBrowserWaitImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for clear web browser wait image
        /// </summary>
        public Visibility IsClearBrowserWaitImageVisible
        {
            get
            {
                return _isClearBrowserWaitImageVisible;
            }
            set
            {
                _isClearBrowserWaitImageVisible = value;
                OnPropertyChanged("IsClearBrowserWaitImageVisible");
            }
        }

        private Visibility _isClearBrowserErrorImageVisible = Visibility.Hidden;
        /// <summary>
        /// property for clear web browser error image
        /// </summary>
        public Visibility IsClearBrowserErrorImageVisible
        {
            get
            {
                return _isClearBrowserErrorImageVisible;
            }
            set
            {
                _isClearBrowserErrorImageVisible = value;
                OnPropertyChanged("IsClearBrowserErrorImageVisible");
            }
        }

        private Visibility _isClearBrowserLabelActionVisible = Visibility.Hidden;
        /// <summary>
        /// property for clear browser label visibility
        /// </summary>
        public Visibility IsClearBrowserLabelActionVisible
        {
            get
            {
                return _isClearBrowserLabelActionVisible;
            }
            set
            {
                _isClearBrowserLabelActionVisible = value;
                OnPropertyChanged("IsClearBrowserLabelActionVisible");
            }
        }

        /// <summary>
        /// Shown at construction when an earlier run exists. It is hidden at the start of a run and
        /// again at the end of a visible run, even though LastOptimizedValue then holds the new
        /// stamp.
        /// </summary>
        private Visibility _isLastOptimizedVisible = Visibility.Hidden;
        /// <summary>
        /// property for the Last Optimized value label visibility
        /// </summary>
        public Visibility IsLastOptimizedVisible
        {
            get
            {
                return _isLastOptimizedVisible;
            }
            set
            {
                _isLastOptimizedVisible = value;
                OnPropertyChanged("IsLastOptimizedVisible");
            }
        }

        /// <summary>
        /// At the end of a visible run, the result text and the error text are mutually exclusive;
        /// the error text is chosen when ErrorDetail is non-empty.
        /// </summary>
        private Visibility _isResultTextVisible = Visibility.Hidden;
        /// <summary>
        /// property for Result text visibility
        /// </summary>
        public Visibility IsResultTextVisible
        {
            get
            {
                return _isResultTextVisible;
            }
            set
            {
                _isResultTextVisible = value;
                OnPropertyChanged("IsResultTextVisible");
            }
        }

        private Visibility _isResultErrorTextVisible = Visibility.Hidden;
        /// <summary>
        /// property for Result error Text visibility
        /// </summary>
        public Visibility IsResultErrorTextVisible
        {
            get
            {
                return _isResultErrorTextVisible;
            }
            set
            {
                _isResultErrorTextVisible = value;
                OnPropertyChanged("IsResultErrorTextVisible");
            }
        }


        /// <summary>
        /// Shown by SetPageToImprogress when a run starts, after ResetBindingProperties has hidden
        /// it.
        /// </summary>
        private Visibility _isProgressBarValueVisible = Visibility.Hidden;
        /// <summary>
        /// property for progress bar visibility
        /// </summary>
        public Visibility IsProgressBarValueVisible
        {
            get
            {
                return _isProgressBarValueVisible;
            }
            set
            {
                _isProgressBarValueVisible = value;
                OnPropertyChanged("IsProgressBarValueVisible");
            }
        }

        /// <summary>
        /// Follows the system file check box: Visible when checked, Hidden when unchecked.
        /// </summary>
        private Visibility _isVisibleSFCTimeExtendedLabel = Visibility.Hidden;
        /// <summary>
        /// property for SFC time extended text visibility
        /// </summary>
        public Visibility IsVisibleSFCTimeExtendedLabel
        {
            get { return _isVisibleSFCTimeExtendedLabel; }
            set
            {
                _isVisibleSFCTimeExtendedLabel = value;
                OnPropertyChanged("IsVisibleSFCTimeExtendedLabel");
            }
        }

        private UserControl _currentoverlaycontrol;
        /// <summary>
        /// property to figure out which overlay should we be displaying
        /// </summary>
        public UserControl OverlayContent
        {
            get
            {
                // A null overlay falls back to a new welcome overlay on read, so the binding
                // always has content. Assigning null brings the welcome overlay back on the next
                // read.
                if (_currentoverlaycontrol == null)
                {
                    _currentoverlaycontrol = new WelcomeOverlay();
                }
                return _currentoverlaycontrol;
            }

            set
            {
                _currentoverlaycontrol = value;
                OnPropertyChanged("OverlayContent");
            }
        }

        /// <summary>
        /// Turned off by SetPageToImprogress and turned on again at the end of a visible run; in
        /// silent mode it is not turned back on.
        /// </summary>
        private bool _isOptimizeButtonEnabled = true;
        /// <summary>
        /// property for optimize button to be enabled/disabled. Diabled during execution
        /// </summary>
        public bool IsOptimizeButtonEnabled
        {
            get
            {
                return _isOptimizeButtonEnabled;
            }
            set
            {
                if (_isOptimizeButtonEnabled == value)
                    return;
                _isOptimizeButtonEnabled = value;
                OnPropertyChanged("IsOptimizeButtonEnabled");
            }
        }

        /// <summary>
        /// Set from the OptimizeBtnTitle translation in the constructor and again at run start,
        /// then switched to OptimizeBtnTitle2 when a visible run finishes.
        /// </summary>
        private string _optimizeButtonText = "";
        /// <summary>
        /// property for optimize button text
        /// </summary>
        public string OptimizeButtonText
        {
            get
            {
                return _optimizeButtonText;
            }
            set
            {
                _optimizeButtonText = value;
                OnPropertyChanged("OptimizeButtonText");
            }
        }

        /// <summary>
        /// Locked together with the optimize button during a run, so the step selection cannot
        /// change while the step list is being executed.
        /// </summary>
        private bool _isOptionalCheckBoxEnabled = true;
        /// <summary>
        /// property to determine if the optional checkboxes should be enabled/disabled.
        /// </summary>
        public bool IsOptionalCheckBoxEnabled
        {
            get
            {
                return _isOptionalCheckBoxEnabled;
            }
            set
            {
                if (_isOptionalCheckBoxEnabled == value)
                    return;
                _isOptionalCheckBoxEnabled = value;
                OnPropertyChanged("IsOptionalCheckBoxEnabled");
            }
        }

        /// <summary>
        /// Mirrors HCSettings.LastOptimized: read in the constructor and rewritten after each run.
        /// </summary>
        private string _lastOptimizedValue = "";
        /// <summary>
        /// property for the value of the last optimized label
        /// </summary>
        public string LastOptimizedValue
        {
            get
            {
                return _lastOptimizedValue;
            }
            set
            {
                _lastOptimizedValue = value;
                OnPropertyChanged("LastOptimizedValue");
            }
        }

        /// <summary>
        /// Text read back from the XML log after a run. An empty string marks a clean run and
        /// selects SUCCESS; anything else selects PARTIAL_SUCCESS.
        /// </summary>
        private string _errorDetail = "";
        public string ErrorDetail
        {
            get
            {
                return _errorDetail;
           }
            set
            {
                _errorDetail = value;
                OnPropertyChanged("ErrorDetail");
            }
        }

        #endregion

        /// <summary>
        /// Parses CommandLineParser.OptionalTasks, a comma-separated list whose only allowed items
        /// are crb, which sets the recycle-bin box, and cwb, which sets the browser box, compared
        /// case-insensitively. More than two items, or any other item, returns false before any box
        /// is set, so the list is applied all or nothing. Example: 'CRB,cwb' checks both boxes and
        /// returns true; 'crb,' splits into 'crb' and an empty item and returns false with nothing
        /// checked; 'crb,crb' passes and checks the recycle bin once.
        /// </summary>
        private bool CheckAndEnableOptionalTasks()
        {

            string[] tasks;

            if (CommandLineParser.OptionalTasks.Contains(","))
            {
                tasks = CommandLineParser.OptionalTasks.Split(',');
            }
            else
            {
                // The single-item case is lowercased here, but the checks below lowercase every
                // item again, so letter case never matters.
                tasks = new string[1] { CommandLineParser.OptionalTasks.ToLower() };
            }

            if (tasks.Length > 2)
            {
                return false;
            }


            foreach (string task in tasks)
            {
                if (!task.ToLower().Equals("crb") && !task.ToLower().Equals("cwb"))
                {
                    return false;
                }
            }

            // The second pass runs only after every item has passed the first, which keeps a
            // partly valid list from checking any box.
            foreach (string task in tasks)
            {
                if (task.ToLower().Equals("crb"))
                {
                    this.ChkEmptyRecycleBinIsSelected = true;
                    continue;
                }

                if (task.ToLower().Equals("cwb"))
                {
                    this.ChkClearBrowserCheckIsSelected = true;
                    continue;
                }

            }

            return true;
        }

        #region Optimize Button

        /// <summary>
        /// Method for optimize button click. Starts the optimization command.
        /// </summary>
        /// <param name="sender">sender object</param>
        public void OptimizeButtonClick(object sender)
        {
            // Both the UI button and silent mode arrive here. Any exception from logging, the XML
            // log or ExecuteOptimization, including a locale without a region part, is caught and
            // only debug-logged. The page then stays as it was when the failure happened.
            try
            {
                // The static counter is shared by every instance and raised first, so the tracking
                // entry, the log banner and the XML report read in OnPerformanceActionsComplete
                // all use this run's number. The first run is 1.
                _executionTimes++;
                CommonUtils.ReportingAgent.AddTracking(_executionTimes,DataReporting.InternalReportAttribute.p0, "");


                LogWrite.AddEntry("===================EXECUTION_COUNTER = " + _executionTimes + "===================");
                // The XML log is deleted and recreated, so the error detail read after the run
                // covers only this run.
                HPPTUXMLLogging.DeleteXMLLog();
                HPPTUXMLLogging.CreateXMLLog();

                ExecuteOptimization();
            }
            catch (Exception exOC)
            {
                if(DebugLog.IsDebug)
                DebugLog.LogDebugMessage("exception in MainWindowVM OptimizeButtonClick(): " + Environment.NewLine + exOC.ToString(), DebugLog.IndentType.None);
            }
        }

        /// <summary>
        /// Records the run in the registry under HKEY_LOCAL_MACHINE. LastRun is stored as UTC in
        /// the form yyyy-MM-ddTHH:mm:ssZ, and OverallResult as the integer value of the status
        /// enum. OpenSubKey returns null when the key does not exist, so SetValue then throws. That
        /// failure, like an access failure, is only debug-logged, and the caller carries on.
        /// </summary>
        private void RegisterLastRun(StateData_StatusResult resultId)
        {
            try
            {
                // The key path is built from the prefix returned by Set64BitPath and the folder
                // from CommonUtils.GetHPPath, followed by the fixed resources subkey.
                string bit = HPSACommon.Set64BitPath() + CommonUtils.GetHPPath();
                string keyname = @"SOFTWARE\" + bit + @"\HPActiveSupport\Resources\CyneVan";
                using (RegistryKey keystore = Registry.LocalMachine.OpenSubKey(keyname, true))
                {
                    // Converted to UTC before formatting, so the literal Z at the end of the stored
                    // value matches the time it labels.
                    DateTime GMTTime = DateTime.Now.ToUniversalTime();
                    keystore.SetValue("LastRun", GMTTime.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                    keystore.SetValue("OverallResult", (int)resultId);
                }
            }
            catch (Exception ex)
            {
                if (DebugLog.IsDebug)
                    DebugLog.LogDebugMessage("Exception in RegisterLastRun(): " + ex.Message, DebugLog.IndentType.None);
            }
        }


        #endregion

        #region About Info

        /// <summary>
        /// Replaces whatever overlay is showing with a new information pop-up and makes the overlay
        /// layer visible; failures are only debug-logged.
        /// </summary>
        public void HandleAboutInfoCommand(object sender)
        {
            try
            {
                this.OverlayContent = new InformationPopUp();
                this.OverlayContent.Visibility = Visibility.Visible;
                this.IsOverlayVisible = Visibility.Visible;
            }
            catch (Exception exAIC)
            {
                if (DebugLog.IsDebug)
                    DebugLog.LogDebugMessage("exception in MainWindowVM HandleAboutInfoCommand(): " + Environment.NewLine + exAIC.ToString(), DebugLog.IndentType.None);

            }

        }
        
        #endregion

        #region Execution

        /// <summary>
        /// Prepares a run on the calling thread and then hands the steps to a worker thread. The
        /// state-data handler created here is stored in a static helper. Every step,
        /// ExecutePerformanceActions and OnPerformanceActionsComplete use that handler, so it must
        /// exist before the thread starts.
        /// </summary>
        public void ExecuteOptimization()
        {
            // CurrentLocale must contain a '-': 'en-US' gives lang 'en' and region 'US'. A value
            // without a '-' has no second element, so the indexing throws, and OptimizeButtonClick
            // catches it before any flag is reset.
            string[] locale = CommonUtils.CurrentLocale.Split('-');
            string lang = locale[0];
            string region = locale[1];
            StateDataHelper.StateDataHandlerObject = new StateDataHandler(CommandLineParser.SessionId, CommandLineParser.IsStateDataEnabled, CommandLineParser.IsVerboseMode, CommandLineParser.Source, region, lang, CommonUtils.AppVersion, CommandLineParser.Context);

            // Only a silent run with a non-blank session id asks for agreement. Declining records
            // NOT_EXECUTED in the registry and ends the process before any step runs.
            if (CommandLineParser.IsSilentMode && !string.IsNullOrEmpty(CommandLineParser.SessionId) && !string.IsNullOrWhiteSpace(CommandLineParser.SessionId))
            {
                if (StateDataHelper.StateDataHandlerObject.ShowAgreementDialog(HCSettings.getResourceTranslation("PTU_Title")) == false)
                {
                    RegisterLastRun(StateData_StatusResult.NOT_EXECUTED);
                    if (DebugLog.IsDebug)
                    {
                        DebugLog.LogDebugMessage("Security dialog cancelled by the user. ", DebugLog.IndentType.None);
                        DebugLog.LogDebugMessage("============End session============", DebugLog.IndentType.None);
                    }
                    Environment.Exit(0);
                }
            }
            // The reset must come before the wait flags below are set. Otherwise a previous run's
            // static and error images would stay beside the new wait images.
            ResetBindingProperties();
            List<int> mainList = new List<int>();

            // Step numbers are the keys of the switch in ExecutePerformanceActions and also the
            // action ids passed to AddAction; 0 and 1 are required, 2 to 4 are optional.
            mainList.Add(0); //this is temp files - which is always needed

            IsTempFilesWaitImageVisible = Visibility.Visible;
            IsTempFilesLabelActionVisible = Visibility.Visible;
            StateDataHelper.StateDataHandlerObject.AddAction(0, HCSettings.getResourceTranslation("Welcome_bullet1"), StateData_ActionType.Required, null);

            mainList.Add(1); //this is prefetch files - which is always needed
            IsPrefetchFilesWaitImageVisible = Visibility.Visible;
            IsPrefetchFilesLabelActionVisible = Visibility.Visible;
            StateDataHelper.StateDataHandlerObject.AddAction(1, HCSettings.getResourceTranslation("Welcome_bullet2"), StateData_ActionType.Required, null);

            //if user has elected to run system file check - then add that to the list as well
            if (ChkSystemFileCheckIsSelected)
            {
                mainList.Add(2);
                // Each optional step's grid row is its index in the list, so the rows follow run
                // order. Example: with only the recycle bin and browser boxes checked, the list is
                // [0, 1, 3, 4], which gives row 2 to the recycle bin and row 3 to the browser.
                // With all three boxes checked, the rows are 2, 3 and 4.
                SystemFileCheckGridRowPostion = mainList.Count - 1; // some stuff with UI layout - 
                IsSystemFileCheckWaitImageVisible = Visibility.Visible;
                IsSystemFileCheckLabelActionVisible = Visibility.Visible;
                StateDataHelper.StateDataHandlerObject.AddAction(2, HCSettings.getResourceTranslation("ChkSystemFileCheck"), StateData_ActionType.Optional, null);
            }

            //if user has elected to run Empty recycle bin - then add that to the list as well
            if (ChkEmptyRecycleBinIsSelected)
            {
                //add the recycle bin to the list
                mainList.Add(3);
                RecycleBinGridRowPostion = mainList.Count - 1; // some stuff with UI layout - 
                IsRecycleBinWaitImageVisible = Visibility.Visible;
                IsRecycleBinLabelActionVisible = Visibility.Visible;
                StateDataHelper.StateDataHandlerObject.AddAction(3, HCSettings.getResourceTranslation("ChkRecycleBin"), StateData_ActionType.Optional, null);
            }

            //if user has seleted to clear browser - then add that to the list as well
            if (ChkClearBrowserCheckIsSelected)
            {
                mainList.Add(4);
                ClearBrowserGridRowPosition = mainList.Count - 1; // some stuff with UI layout - 
                IsClearBrowserWaitImageVisible = Visibility.Visible;
                IsClearBrowserLabelActionVisible = Visibility.Visible;
                StateDataHelper.StateDataHandlerObject.AddAction(4, HCSettings.getResourceTranslation("ChkClearWebBrowser"), StateData_ActionType.Optional, null);
            }
            // The controls are locked and the initial state data posted only after all actions are
            // registered, so the posted list matches the steps that will run.
            SetPageToImprogress();
            StateDataHelper.StateDataHandlerObject.PostInitialStateData();

            // The closure captures mainList, which nothing changes after this point, so the worker
            // sees exactly the steps queued above.
            tStart = delegate() { ExecutePerformanceActions(mainList); };
            thread = new Thread(tStart);
            thread.Start();
            // Recorded after Start, so the one-hour rule in HandleAppExit counts from just after
            // the thread began.
            executionStartTime = DateTime.Now;
        }
        /// <summary>
        /// Puts the page into its running state: the progress bar is shown, the button text is set
        /// to the first title, and the button and optional checkboxes are disabled until
        /// OnPerformanceActionsComplete turns them back on.
        /// </summary>
        private void SetPageToImprogress()
        {
            IsProgressBarValueVisible = Visibility.Visible;
            OptimizeButtonText = HCSettings.getResourceTranslation("OptimizeBtnTitle");
            IsOptimizeButtonEnabled = false;
            IsOptionalCheckBoxEnabled = false;
        }

        /// <summary>
        /// Runs on the worker thread and processes the step list in order, one step at a time. Each
        /// case follows the same pattern: show the active image and hide wait and static, run the
        /// step through ExecuteAction, then hide active and show static for code 1 or error for
        /// anything else. errorCode is reassigned by every step, so each result image reflects only
        /// its own step. OnPerformanceActionsComplete runs after the last step on this same thread.
        /// </summary>
        public void ExecutePerformanceActions(List<int> actions)
        {
            //executing the cleanuptemporyfiles code
            int percentWorkToBeDone = 100 / actions.Count;
            // The share is rounded down, and the list always holds at least the two required
            // steps, so there is no division by zero. Example: three steps give 33 each, 99 in
            // total, which is why a visible run's end forces the bar to 100; five steps give 20
            // each.
            int errorCode = 1;

            foreach (int action in actions)
            {
                switch (action)
                {
                    case 0: //temp files
                    
                        // Invoke is synchronous, so the images are switched before the step starts
                        // and again before the next case begins.
                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                        {
                            IsTempFilesActiveImageVisible = Visibility.Visible;
                            IsTempFilesWaitImageVisible = Visibility.Hidden;
                            IsTempFilesStaticImageVisible = Visibility.Hidden;

                        });
                        errorCode = ExecuteAction(percentWorkToBeDone, TemporaryFiles.DeleteAll, StateDataHelper.StateDataHandlerObject);

                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                        {
                            IsTempFilesActiveImageVisible = Visibility.Hidden;
                            if (errorCode == 1)
                                IsTempFilesStaticImageVisible = Visibility.Visible;
                            else
                                IsTempFilesErrorImageVisible = Visibility.Visible;
                        });
                        break;

                    case 1: //prefetch files
                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                        {
                            IsPrefetchFilesActiveImageVisible = Visibility.Visible;
                            IsPrefetchFilesWaitImageVisible = Visibility.Hidden;
                            IsPrefetchFilesStaticImageVisible = Visibility.Hidden;

                        });
                        errorCode = ExecuteAction(percentWorkToBeDone, PrefetchFiles.DeleteAll, StateDataHelper.StateDataHandlerObject);

                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                        {
                            IsPrefetchFilesActiveImageVisible = Visibility.Hidden;
                            if (errorCode == 1)
                                IsPrefetchFilesStaticImageVisible = Visibility.Visible;
                            else
                                IsPrefetchFilesErrorImageVisible = Visibility.Visible;
                        });
                        break;

                    case 2: //system file checker
                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                        {
                            IsSystemFileCheckActiveImageVisible = Visibility.Visible;
                            IsSystemFileCheckWaitImageVisible = Visibility.Hidden;
                            IsSystemFileCheckStaticImageVisible = Visibility.Hidden;

                        });
                        // The system file check can be long; while it runs the thread stays alive,
                        // and HandleAppExit applies its one-hour rule.
                        errorCode = ExecuteAction(percentWorkToBeDone, SystemFileChecker.Start, StateDataHelper.StateDataHandlerObject);

                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                        {
                            IsSystemFileCheckActiveImageVisible = Visibility.Hidden;
                            if (errorCode == 1)
                                IsSystemFileCheckStaticImageVisible = Visibility.Visible;
                            else
                                IsSystemFileCheckErrorImageVisible = Visibility.Visible;
                        });
                        break;

                    case 3: //Empty recycle Bin
                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                        {
                            IsRecycleBinActiveImageVisible = Visibility.Visible;
                            IsRecycleBinWaitImageVisible = Visibility.Hidden;
                            IsRecycleBinStaticImageVisible = Visibility.Hidden;

                        });
                        errorCode = ExecuteAction(percentWorkToBeDone, RecycleBin.EmptyRecycleBin, StateDataHelper.StateDataHandlerObject);

                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                        {
                            IsRecycleBinActiveImageVisible = Visibility.Hidden;
                            if (errorCode == 1)
                                IsRecycleBinStaticImageVisible = Visibility.Visible;
                            else
                                IsRecycleBinErrorImageVisible = Visibility.Visible;
                        });
                        break;

                    case 4: //clear browser
                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                        {
                            IsClearBrowserActiveImageVisible = Visibility.Visible;
                            IsClearBrowserWaitImageVisible = Visibility.Hidden;
                            IsClearBrowserStaticImageVisible = Visibility.Hidden;

                        });
                        // When selected, browser cleanup always comes after the recycle bin,
                        // because the list is built in fixed order from 0 to 4.
                        errorCode = ExecuteAction(percentWorkToBeDone, WebBrowsers.ExecuteWebBrowsersCleanUp, StateDataHelper.StateDataHandlerObject);

                        Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                        {
                            IsClearBrowserActiveImageVisible = Visibility.Hidden;
                            if (errorCode == 1)
                                IsClearBrowserStaticImageVisible = Visibility.Visible;
                            else
                                IsClearBrowserErrorImageVisible = Visibility.Visible;
                        });
                        break;
                }
            }

            OnPerformanceActionsComplete();
        }


        /// <summary>
        /// Invokes a CallAction step with this view model, the step's percentage share and the
        /// shared state-data handler, and returns the step's code. The callers treat 1 as success
        /// and any other value as an error.
        /// </summary>
        private int ExecuteAction(int percentage, CallAction action, StateDataHandler sdHandler)
        {
            return action(this, percentage, sdHandler);
        }
        /// <summary>
        /// Returns the page to its idle look before a run. Progress goes back to 0, all five flags
        /// of every step are hidden, and the result texts, last-run label and progress bar are
        /// hidden as well.
        /// </summary>
        private void ResetBindingProperties()
        {
            this.ProgressBarValue = 0;

            #region Temporary Files
            IsTempFilesActiveImageVisible = Visibility.Hidden;
            IsTempFilesWaitImageVisible = Visibility.Hidden;
            IsTempFilesLabelActionVisible = Visibility.Hidden;

            IsTempFilesStaticImageVisible = Visibility.Hidden;
            IsTempFilesErrorImageVisible = Visibility.Hidden;
            #endregion

            #region Prefetch Files

            IsPrefetchFilesActiveImageVisible = Visibility.Hidden;
            IsPrefetchFilesWaitImageVisible = Visibility.Hidden;
            IsPrefetchFilesLabelActionVisible = Visibility.Hidden;

            IsPrefetchFilesStaticImageVisible = Visibility.Hidden;
            IsPrefetchFilesErrorImageVisible = Visibility.Hidden;
            #endregion

            #region Recycle Bin
            IsRecycleBinActiveImageVisible = Visibility.Hidden;
            IsRecycleBinStaticImageVisible = Visibility.Hidden;
            IsRecycleBinWaitImageVisible = Visibility.Hidden;
            IsRecycleBinLabelActionVisible = Visibility.Hidden;

            IsRecycleBinErrorImageVisible = Visibility.Hidden;
            #endregion

            #region System File Check
            IsSystemFileCheckActiveImageVisible = Visibility.Hidden;
            IsSystemFileCheckStaticImageVisible = Visibility.Hidden;
            IsSystemFileCheckWaitImageVisible = Visibility.Hidden;
            IsSystemFileCheckLabelActionVisible = Visibility.Hidden;

            IsSystemFileCheckErrorImageVisible = Visibility.Hidden;
            #endregion

            #region Clear Browser

            IsClearBrowserActiveImageVisible = Visibility.Hidden;
            IsClearBrowserStaticImageVisible = Visibility.Hidden;
            IsClearBrowserWaitImageVisible = Visibility.Hidden;
            IsClearBrowserLabelActionVisible = Visibility.Hidden;

            IsClearBrowserErrorImageVisible = Visibility.Hidden;
            #endregion

            this.IsResultTextVisible = Visibility.Hidden;
            this.IsResultErrorTextVisible = Visibility.Hidden;
            this.IsLastOptimizedVisible = Visibility.Hidden;
            this.IsProgressBarValueVisible = Visibility.Hidden;
        }
        /// <summary>
        /// Finishes a run on the worker thread. It reads this run's error detail from the XML log,
        /// stores the new last-run stamp and derives the overall result. It then writes the result
        /// to the registry and, when enabled, posts it as state data. A silent run then goes
        /// through HandleAppExit; a visible run fills the bar and returns the controls to their
        /// idle state.
        /// </summary>
        private void OnPerformanceActionsComplete()
        {
            // ReadXML is given this run's counter, so the detail matches the log that
            // OptimizeButtonClick recreated for this run.
            ErrorDetail = HPPTUXMLLogging.ReadXML(_executionTimes, StateDataHelper.StateDataHandlerObject);
            // The stamp is month, day, year, hour, minute and second joined by '+'. Each part has
            // no zero padding and uses local time, unlike the UTC value written to the registry.
            DateTime now = DateTime.Now;
            HCSettings.LastOptimized = "" + now.Month + "+" +
                now.Day + "+" +
                now.Year + "+" +
                now.Hour + "+" +
                now.Minute + "+" +
                now.Second;
            LastOptimizedValue = HCSettings.LastOptimized;

            StateData_StatusResult resultId;
            // Steps that failed do not stop the run; any non-empty detail only lowers the result
            // from SUCCESS to PARTIAL_SUCCESS.
            if (ErrorDetail.Equals(string.Empty))
            {
                resultId = StateData_StatusResult.SUCCESS;
            }
            else
            {
                resultId = StateData_StatusResult.PARTIAL_SUCCESS;
            }                
            RegisterLastRun(resultId);
            
            // State data is posted only when it is enabled on the command line. The
            // null-conditional calls skip posting if no handler was created.
            if (CommandLineParser.IsStateDataEnabled)
            {
                StateDataHelper.StateDataHandlerObject?.PostCustomMessages(ProgressBarValue);
                StateDataHelper.StateDataHandlerObject?.PostOverallStatusResult(resultId, HCSettings.getResourceTranslation("Completed"), 100);
            }

            // Silent runs skip the on-screen result and go straight to the exit path. That path
            // sends the report and ends the process, unless a system file check under an hour old
            // keeps it open.
            if (CommandLineParser.IsSilentMode)
            {
                HandleAppExit(null);
            }
            else
            {
                // Makes up for the shares rounded down in ExecutePerformanceActions.
                if (ProgressBarValue != 100)
                    ProgressBarValue = 100;

                if (ErrorDetail.Equals(string.Empty))
                {
                    IsResultTextVisible = Visibility.Visible;
                    IsResultErrorTextVisible = Visibility.Hidden;
                }
                else
                {
                    IsResultTextVisible = Visibility.Hidden;
                    IsResultErrorTextVisible = Visibility.Visible;
                }
                IsLastOptimizedVisible = Visibility.Hidden;

                // The button now shows the second title and is enabled again, along with the
                // optional checkboxes, so another run can start.
                OptimizeButtonText = HCSettings.getResourceTranslation("OptimizeBtnTitle2");
                IsOptimizeButtonEnabled = true;
                IsOptionalCheckBoxEnabled = true;
            }



        }


        #endregion

    }
}
