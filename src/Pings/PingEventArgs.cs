/*
 * Carries one address and its final PingReply, which is null when the send threw, from Cping to
 * PingClass.
 */
using System;
using System.Net.NetworkInformation;

namespace Pings
{
	public class PingEventArgs : EventArgs
	{
		private string address = string.Empty;
		private PingReply reply = null;
		public PingEventArgs(string address, PingReply reply)
		{
			this.address = address;
			this.reply = reply;
		}

		public string Address
		{
			get {
				return address;
			}
		}

		public PingReply Reply
		{
			get
			{
				return reply;
			}
		}
	}
}
