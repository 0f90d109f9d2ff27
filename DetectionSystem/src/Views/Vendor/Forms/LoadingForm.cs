/*
 * A small borderless spinner dialog, created directly or shared through GetInstance, which
 * rebuilds the shared instance once it is disposed. With Timer on, showing the form starts a
 * one-shot timer that closes it after Interval milliseconds. The timer posts that close back
 * through the context captured at construction. Close is replaced so that closes arriving before
 * the form is shown, or while it is still modal, still take effect.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DetectionSystem.Control;
using System.Timers;

namespace DetectionSystem.Views.Vendor.Forms
{
    public partial class LoadingForm : Form
    {
        SynchronizationContext mSycContext;

        public bool IsShow = false;
        /// <summary>
        /// In milliseconds, so 30000 is 30 seconds; it is read when the form is shown, so it has to
        /// be set before ShowDialog.
        /// </summary>
        public double Interval = 30000;
        public bool Timer = true;
        static LoadingForm _loadingForm;

        public static LoadingForm GetInstance()
        {
            if (_loadingForm == null || _loadingForm.IsDisposed)
            {
                _loadingForm = new LoadingForm();
            }
            return _loadingForm;
        }
        /// <summary>
        /// The value stays on the shared instance for later GetInstance() callers until changed, or
        /// until a disposed instance is rebuilt with the constructor defaults.
        /// </summary>
        public static LoadingForm GetInstance(bool timer)
        {
            _loadingForm = GetInstance();
            _loadingForm.Timer = timer;
            return _loadingForm;
        }
        public static LoadingForm GetInstance(double interval)
        {
            _loadingForm = GetInstance();
            _loadingForm.Interval = interval;
            return _loadingForm;
        }
        public LoadingForm()
        {
            InitializeComponent();
            this.Width = 60;
            this.Height = 60;
            mSycContext = SynchronizationContext.Current;
            Interval = 30000;
            Timer = true;
            this.Shown += LoadingForm_Shown;
            this.FormClosed += LoadingForm_FormClosed;
        }

        /// <summary>
        /// Set by Close when the form has not yet reached Shown, so Shown closes it right away.
        /// </summary>
        private bool closeRequested;

        /// <summary>
        /// Under Mono a closed modal form reads as hidden while its ShowDialog loop still runs (a
        /// dialog opened from a handler inside that loop); as on Windows it counts as shown until
        /// the loop ends, so the callers' Visible test does not show it modally a second time.
        /// </summary>
        public new bool Visible { get { return base.Visible || Modal; } }

        /// <summary>
        /// Under Mono a Close that arrives while ShowDialog is still bringing the form up is lost,
        /// and the modal form would stay up; such a form closes itself once it is shown. Mono also
        /// ignores a Close while another modal form is the active window (a window manager that
        /// focuses the window under the pointer); ending the dialog closes it then.
        /// </summary>
        public new void Close()
        {
            // IsShow stays false until Shown runs, so a Close before that is recorded here for
            // Shown to act on.
            closeRequested = !IsShow;
            base.Close();
            if (base.Visible && Modal)
            {
                // Setting DialogResult on a modal form ends its ShowDialog loop.
                DialogResult = DialogResult.Cancel;
            }
        }

        private void LoadingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing a modal form does not dispose it, so both flags are reset for the next
            // showing of the same instance.
            IsShow = false;
            closeRequested = false;
        }

        void LoadingForm_Shown(object sender, EventArgs e)
        {
            IsShow = true;
            if (closeRequested)
            {
                base.Close();
                return;
            }
            if (Timer)
            {
                // A new timer is made for each showing; with no SynchronizingObject, System.Timers
                // raises Elapsed on a pool thread, which is why the handler posts.
                System.Timers.Timer timer = new System.Timers.Timer();
                timer.Interval = Interval;
                timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
                timer.Start();
            }
        }
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            System.Timers.Timer t = (System.Timers.Timer)sender;
            // Stopped on the first tick, so each timer closes the form at most once.
            t.Stop();
            mSycContext.Post(this.CloseCurrent, sender);
        }
        void CloseCurrent(object state)
        {
            // Calls the replaced Close, so its early-close and modal handling apply to timed
            // closes too.
            this.Close();
        }
    }
}
