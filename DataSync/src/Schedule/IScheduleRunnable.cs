/*
 * Declares the one task that ScheduleThread calls on each due run.
 */
namespace DataSync.Schedule {
    public interface IScheduleRunnable {

        void Run();
    }
}
