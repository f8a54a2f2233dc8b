using System.Timers;

namespace Net2SrvBase
{
    public class Scheduler
    {
        public delegate void ScheduleCallback(object state);

        // Runs the callback once after the given delay
        public Timer CreateOneTimeTask(double milliseconds, ScheduleCallback callback, object state)
        {
            Timer timer = new Timer(milliseconds) { AutoReset = false };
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
