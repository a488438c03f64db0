using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SeamlessIE.Tests
{
    /// <summary>
    /// One GUI thread for every test that drives the module, as the browser's tab thread is:
    /// the module's timers, window and SendMessage all live there.
    /// </summary>
    static class Gui
    {
        static Control control;

        public static void Run(Action action)
        {
            if (control == null)
            {
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread thread = new Thread(() =>
                {
                    control = new Control();
                    control.CreateControl();
                    IntPtr handle = control.Handle;
                    ready.Set();
                    Application.Run();
                });
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.WaitOne();
            }
            Exception failure = null;
            control.Invoke(new Action(() =>
            {
                try { action(); }
                catch (Exception e) { failure = e; }
            }));
            if (failure != null)
                throw new Exception(failure.Message, failure);
        }

        /// <summary>
        /// Pumps the GUI thread's messages (timers, SendMessage) until the condition holds.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "Timed out waiting.");
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Pumps the GUI thread's messages for a while.
        /// </summary>
        public static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            WaitFor(() => watch.ElapsedMilliseconds >= milliseconds);
        }
    }
}
