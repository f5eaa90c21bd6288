/*
 * Shows a splash window with a step label and a progress bar on a background STA thread of its
 * own, which runs the window's message loop while the caller keeps working. The first
 * SplashProgress call creates the window, and later calls reuse it. SplashOnTop and SplashClose
 * act only on an open window. Each call holds m_lock, and each change to the window is marshalled
 * to its thread through Invoke.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// The splash screen behind GalroFen.Splash: one splash window on a thread of its own, so that it
/// paints while the caller works. Each call returns nonzero when it acted on a splash window.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// Guards m_splash and m_thread together, so two first callers cannot each start a window, and
    /// a second SplashClose sees null and returns 0.
    /// </summary>
    private static readonly object m_lock = new object();
    private static SplashForm m_splash;
    private static Thread m_thread;

    private class SplashForm : Form
    {
        // Blank placeholder where the splash art goes.
        private PictureBox m_picture = new PictureBox();
        private Label m_step = new Label();
        private ProgressBar m_progress = new ProgressBar();

        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 240);
            BackColor = Color.White;
            m_picture.SetBounds(0, 0, 400, 180);
            m_step.SetBounds(12, 184, 376, 20);
            m_progress.SetBounds(12, 208, 376, 20);
            Controls.AddRange(new Control[] { m_picture, m_step, m_progress });
        }

        public void SetProgress(int nStepId, int nPercentage)
        {
            m_step.Text = "Step " + nStepId + ": " + nPercentage + " %";
            // The bar keeps its default 0 to 100 range, so the value is clamped: 130 fills the bar
            // while the label still reads 130 %.
            m_progress.Value = Math.Max(0, Math.Min(100, nPercentage));
        }
    }

    public static int SplashProgress(int nStepId, int nPercentage)
    {
        lock (m_lock)
        {
            if (m_splash == null)
            {
                SplashForm splash = new SplashForm();
                ManualResetEvent shown = new ManualResetEvent(false);
                splash.Shown += (sender, e) => shown.Set();
                m_thread = new Thread(() => Application.Run(splash));
                m_thread.IsBackground = true;
                // Windows Forms needs a single-threaded apartment on the thread that runs the
                // form.
                m_thread.SetApartmentState(ApartmentState.STA);
                m_thread.Start();
                // Waits until the window is shown, so its handle exists before the Invoke below
                // marshals to its thread.
                shown.WaitOne();
                m_splash = splash;
            }
            m_splash.Invoke((MethodInvoker)(() => m_splash.SetProgress(nStepId, nPercentage)));
            return 1;
        }
    }

    public static int SplashOnTop(int nOnTop)
    {
        lock (m_lock)
        {
            if (m_splash == null)
            {
                return 0;
            }
            m_splash.Invoke((MethodInvoker)(() => m_splash.TopMost = nOnTop != 0));
            return 1;
        }
    }

    public static int SplashClose()
    {
        lock (m_lock)
        {
            if (m_splash == null)
            {
                return 0;
            }
            m_splash.Invoke((MethodInvoker)(() => m_splash.Close()));
            // Close ends Application.Run, so the thread finishes; the join makes the next
            // SplashProgress start a new thread only after this one is gone.
            m_thread.Join();
            m_splash = null;
            m_thread = null;
            return 1;
        }
    }
}
