/*
 * Pings one address on its own thread, resending until a reply succeeds or retries run out. It
 * then raises PingEnded once, on that thread, with the last reply, or with null if Send threw.
 */
using System;
using System.Threading;
using System.Net.NetworkInformation;

namespace Pings
{
	public class Cping
	{
		private int count = 0;

		public event EventHandler<PingEventArgs> PingEnded;

		string address = string.Empty;
		Thread thread = null;
		Ping ping = null;

		byte[] data = new byte[0];
		PingOptions options = new PingOptions(3, true);

		public Cping(string address)
		{
			this.address = address;
			thread = new Thread(Run);
			ping = new Ping();
			this.count = 0;
		}

		private void Run()
		{
			while(true)
			{
				PingReply reply;
				try
				{
					reply = ping.Send(address, 20, data, options);
				}
				catch(Exception)
				{
					// the address could not be resolved or sent to: end with no reply
					OnPingEnded(null);
					break;
				}
				// count is checked before it is raised, so failed sends at count 0 to 3 retry, and
				// the fifth send, at count 4, always ends the loop.
				if(reply.Status == IPStatus.Success || count > 3)
				{
					OnPingEnded(reply);
					break;
				}
				count++;
			}
		}

		private void OnPingEnded(PingReply reply)
		{
			if(PingEnded != null)
			{
				PingEnded(null, new PingEventArgs(address, reply));
			}
		}

		public void Start()
		{
			thread.Start();
		}
	}
}
