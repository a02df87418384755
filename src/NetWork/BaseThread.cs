/*
 * Runs the virtual OnExcute over and over on a separate thread until Stop clears the run flag; the
 * loop ends only after the current call returns.
 */
using System.Threading;

namespace NetWork
{
	class BaseThread
	{
		public void Start()
		{
			m_hThread = new Thread(new ThreadStart(Run));
			m_bIsRun = true;
			m_hThread.Start();
		}
		
		public void Stop()
		{
			if(m_hThread == null)
			{
				return;
			}
			m_bIsRun = false;
		}

		public virtual void OnExcute()
		{
		}
		
		//=====================================
		
		private void Run()
		{
			while (m_bIsRun)
			{
				OnExcute();
			}
		}
		
		private bool m_bIsRun;
		private Thread m_hThread;
	}	
}
