/*
 * A WPF toast window that shows a header and a message through property-change notifications. It
 * places itself at the bottom right of its screen's working area and closes itself after five
 * seconds. Callers use the title-and-message constructor and then call ShowNotifications, which
 * shows and positions the window before starting the timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Forms = System.Windows.Forms;
using Drawing = System.Drawing;

namespace Act.Outlook.API.Forms
{
    /// <summary>
    /// Interaktionslogik für ToastWindow.xaml
    /// </summary>
    public partial class ToastWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Only the two-argument constructor creates this timer, and ShowNotifications relies on
        /// it.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        private string _header;
        private string _message;

        /// <summary>
        /// A new GUID string for each window, so NotificationService can key its dictionary on it
        /// without collisions.
        /// </summary>
        public string Key { get; set; }

        public string Header
        {
            get => _header;
            set => SetField(ref _header, value, nameof(Header));
        }

        public string Message
        {
            get { return _message; }

            set
            {
                if (value == _message)
                {
                    return;
                }

                _message = value;
                OnPropertyChanged(nameof(Message));
            }
        }
        
        public ToastWindow()
        {
            InitializeComponent();
            Key = Guid.NewGuid().ToString();
        }

        public ToastWindow(string title, string message)
            :this()
        {
            Message = message;
            Header = title;
            timer = new System.Windows.Forms.Timer() { Interval = 5000 };
            timer.Tick += Timer_Tick;
        }

        public void DockToScreen()
        {
            // Show comes first because the window handle and presentation source exist only once
            // the window is shown, and the screen lookup and DPI read below depend on them.
            Show();

            //get current screen
            var windowInteropHelper = new WindowInteropHelper(this);
            var screen = System.Windows.Forms.Screen.FromHandle(windowInteropHelper.Handle);

            //get dpi settings
            var presentationSource = PresentationSource.FromVisual(this);
            // M11 of the device transform is the horizontal scale from device-independent units to
            // pixels, and it is taken as 1 when there is no source.
            double dpiX =
                presentationSource?.CompositionTarget != null ? presentationSource.CompositionTarget.TransformToDevice.M11 : 1;

            //calculate working area 
            WindowState = WindowState.Normal;
            Drawing.Rectangle workingArea = screen.WorkingArea;

            int width = workingArea.Width;
            int height = workingArea.Height;

            // Pixels become device-independent units before the window size is subtracted. For
            // example, 1920 px at scale 1.5 gives 1280, so a 300-wide window gets Left 980. Top
            // uses the same horizontal scale.
            this.Left = width / dpiX - Width;
            this.Top = height / dpiX - Height;
        }

        public void ShowNotifications()
        {
            DockToScreen();
            timer.Enabled = true;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped and disposed on its first tick, so the toast closes once and
            // does not tick again.
            timer.Enabled = false;
            timer.Dispose();
            Close();
        }

        private System.Windows.Forms.Screen GetPrimaryScreen()
        {
            System.Windows.Forms.Screen[] screens = System.Windows.Forms.Screen.AllScreens;
            foreach (System.Windows.Forms.Screen screen in screens)
            {
                if (screen.Primary)
                {
                    return screen;
                }
            }
            return screens[0];
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // An unchanged value leaves the field alone and raises no event. The return value
            // tells the caller whether anything changed.
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
