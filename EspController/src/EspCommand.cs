/*
 * Base of the commands. It holds the device and an untyped callback that subclasses cast; the
 * default Run does no work and returns 100.
 */
namespace EspController
{
    class EspCommand
    {
        public object Callback { get; set; }

        protected EspDevice Device { get; private set; }
        public EspCommand(EspDevice device)
        {
            this.Device = device;
        }

        public virtual void OnCreate()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual int Run()
        {
            return 100;
        }
    }
}
