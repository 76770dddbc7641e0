/*
 * Starts one Cping per address and gathers their PingEnded results, and WaitPing blocks until
 * every address has reported. Pings must run before WaitPing. The manual-reset handle stays set
 * afterwards, so one instance serves one batch.
 */
using System;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Threading;

namespace Pings
{
	/// <summary>
	/// Ping执行列
	/// </summary>
	public class PingClass
	{
		int addressCount = 0;
		int endCount = 0;

		object syncObject = new object();

		List<PingEventArgs> results = new List<PingEventArgs>();

		EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.ManualReset);

		public PingClass()
		{
			addressCount = 0;
			endCount = 0;
		}

		/// <summary>
		/// ping address
		/// </summary>
		public static bool Ping(string address, out PingReply reply)
		{
			Ping ping = new Ping();
			reply = ping.Send(address, 10);/*timeOut=10*/
			return reply.Status == IPStatus.Success;
		}

		/// <summary>
		/// ping addresses
		/// </summary>
		public void Pings(string[] addresses)
		{
			addressCount = addresses.Length;
			// With no addresses no event ever arrives, so the handle is set here or WaitPing would
			// block forever.
			if (addressCount == 0)
			{
				handle.Set();
			}
			foreach (string address in addresses)
			{
				Cping myPing = new Cping(address);
				myPing.PingEnded += new EventHandler<PingEventArgs>(ping_PingEnded);
				myPing.Start();
			}
		}

		void ping_PingEnded(object sender, PingEventArgs e)
		{
			// Events arrive on several Cping threads at once, and the lock keeps endCount and
			// results in step.
			lock (syncObject)
			{
				endCount++;
				results.Add(e);
				if (addressCount == endCount)
				{
					handle.Set();
				}
			}
		}

		/// <summary>
		/// 等待Ping的所有地址完成
		/// </summary>
		public int WaitPing()
		{
			WaitHandle[] handles = new WaitHandle[1];

			handles[0] = handle;

			// A single handle is waited on, so the result is always 0 once every address has
			// ended.
			return EventWaitHandle.WaitAny(handles);
		}

		public List<PingEventArgs> Results
		{
			get
			{
				return results;
			}
		}
	}
}
