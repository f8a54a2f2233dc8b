using System.Timers;

namespace Net2SrvBase
{
    public class Scheduler
    {
        public delegate void ScheduleCallback(object state);

        // Runs the callback once after the given delay
        public Timer CreateOneTimeTask(double milliseconds, ScheduleCallback callback, object state)
        {
            return Start(milliseconds, callback, state, false);
        }

        // Runs the callback every given interval, the first time one interval after the start
        public Timer CreateRepeatingTask(double milliseconds, ScheduleCallback callback, object state)
        {
            return Start(milliseconds, callback, state, true);
        }

        private static Timer Start(double milliseconds, ScheduleCallback callback, object state, bool repeat)
        {
            Timer timer = new Timer(milliseconds) { AutoReset = repeat };
            timer.Elapsed += (sender, e) => callback(state);
            timer.Start();
            return timer;
        }

        public void StopTask(Timer timer)
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
            }
        }
    }
}
