using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace DetectionSystem.Tests
{
    /// <summary>
    /// The program's one UI thread, for the tests: under Mono every callback posted through a
    /// form's SynchronizationContext goes to the thread that made the process's first Control, so
    /// that Control is made here, before any test runs, and the thread keeps pumping messages.
    /// A test whose form waits for such a callback (a modal loading dialog) runs its form here.
    /// </summary>
    internal static class UiThread
    {
        private static readonly System.Windows.Forms.Control First = Start();

        [ModuleInitializer]
        internal static void Initialize()
        {
            RuntimeHelpers.RunClassConstructor(typeof(UiThread).TypeHandle);
        }

        private static System.Windows.Forms.Control Start()
        {
            System.Windows.Forms.Control first = null;
            ManualResetEventSlim ready = new ManualResetEventSlim();
            Thread thread = new Thread(() =>
            {
                first = new System.Windows.Forms.Control();
                first.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
            return first;
        }

        public static void Run(Action action)
        {
            First.Invoke(action);
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>The compiler's marker for module initializers, which net48 does not define.</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
