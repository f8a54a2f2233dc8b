/*
 * Decides when a sync should run, in a mode fixed at construction: either ConsumeTrigger counts
 * its own calls down, or a background thread samples the seconds to the next listed time once a
 * second and sets a volatile flag that ConsumeTrigger reads and clears. Stop only sets a flag the
 * thread checks between sleeps.
 */
using System.Collections.Generic;
using System.Threading;
using Net2Base.DAO;
using B;

namespace AccessService
{
	/// <summary>
	/// Class for handling the sync timer. It uses an integrated thread if requested to trigger on the exact moment of the sync time.
	/// </summary>
	public class PollTrigger
	{
		public PollTrigger(bool useTimeOfDay, bool useExactTime, int timeBetweenSyncInMin, List<Time> lstOfTimes)
		{
			BC_UseTimeOfDay = useTimeOfDay;
			BC_UseExactTime = useExactTime;
			BC_SyncTimerInMinutes = timeBetweenSyncInMin;
			BC_LstWithTimeForSync = lstOfTimes;
			m_CounterForSyncTimer = 0;

			if (BC_UseExactTime)
			{
				m_MyThread = new Thread(new ThreadStart(ThreadLoop));
				m_MyThread.Start();
			}
		}

		public void Stop()
		{
			m_StopThread = true;
		}

		/// <summary>
		/// Returns false whenever time-of-day syncing is off. In counting mode the counter starts
		/// at 0, so the first call fires; with a period of 3 it then fires on calls 4, 7 and so on.
		/// </summary>
		public bool ConsumeTrigger()
		{
			if (!BC_UseTimeOfDay)
			{
				return false;
			}
			if (BC_UseExactTime)
			{
				if (m_TimerEvent)
				{
					m_TimerEvent = false;
					return true;
				}
				return false;
			}
			else
			{
				m_CounterForSyncTimer--;
				if (m_CounterForSyncTimer <= 0)
				{
					m_CounterForSyncTimer = BC_SyncTimerInMinutes;
					return true;
				}
			}

			return false;
		}

		private void ThreadLoop()
		{
			int lastTimeToEventInSeconds = int.MaxValue;
			while (!m_StopThread)
			{
				int secondsToEvent = AcuClient.TimeHelper.SecondsUntilNextEvent(BC_LstWithTimeForSync, null);
				// A countdown that jumps upward means the target time has just passed. The
				// int.MaxValue start keeps the first sample from firing.
				if (secondsToEvent > lastTimeToEventInSeconds)
				{
					m_TimerEvent = true;
				}

				lastTimeToEventInSeconds = secondsToEvent;

				Thread.Sleep(1000);
			}
		}

		private bool BC_UseTimeOfDay;
		private bool BC_UseExactTime;
		private int BC_SyncTimerInMinutes;

		private int m_CounterForSyncTimer;
		private volatile bool m_TimerEvent = false;
		private volatile bool m_StopThread = false;
		private Thread m_MyThread = null;
		private List<Time> BC_LstWithTimeForSync;
	}
}
