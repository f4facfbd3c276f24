/*
 * Keeps a single running copy through a named mutex that the first process owns. IsFirstInstance
 * creates the mutex and tries to take it without waiting. The Run overloads call it and start the
 * message loop only when it succeeds. They also register an exit handler that releases and closes
 * the mutex.
 */
using System.Windows.Forms;
using System.Threading;

namespace DRADEVAN.Outlook.Service
{
    internal sealed class SingletonApp
    {
        private const string SINGLETON_NAME = "ACT! Premium for Web Outlook Service " +
            "SingletonApp Mutex";
        private static Mutex mutex;

        private SingletonApp()
        {
        }

        public static void Run(ApplicationContext context)
        {
            if (IsFirstInstance())
            {
                Application.ApplicationExit += new System.EventHandler(OnApplicationExit);
                Application.Run(context);
            }
        }

        public static void Run(Form startupForm)
        {
            if (IsFirstInstance())
            {
                Application.ApplicationExit += new System.EventHandler(OnApplicationExit);
                Application.Run(startupForm);
            }
        }

        public static bool IsFirstInstance()
        {
            mutex = new Mutex(false, SINGLETON_NAME);
            // A zero timeout makes WaitOne return at once: true if this process now owns the
            // mutex, false if another holds it.
            return mutex.WaitOne(System.TimeSpan.Zero, false);
        }
        private static void OnApplicationExit(object sender, System.EventArgs e)
        {
            // Releasing must happen on the thread that acquired the mutex. This handler relies on
            // application exit running on that UI thread.
            mutex.ReleaseMutex();
            mutex.Close();
        }
    }
}
