/*
 * Tests Cping in two ways: by starting the built Cping.dll through dotnet and checking its printed
 * "address:Status" lines, and by calling PingClass directly. The direct tests call Pings, then
 * WaitPing, and only then read Results.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using Pings;
using Xunit;

namespace Cping.Tests
{
	public class CpingTests
	{
		/// <summary>
		/// starts the built program as its user does and returns what it prints
		/// </summary>
		static string RunProgram(string arguments)
		{
			// The dll path is quoted so that a base directory with spaces stays one argument.
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Cping.dll") + "\" " + arguments);
			start.RedirectStandardOutput = true;
			using (Process process = Process.Start(start))
			{
				// Reading all output before WaitForExit keeps the child from blocking on a full
				// output pipe.
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		[Fact]
		public void ProgramPingsTheAddressesGiven()
		{
			string output = RunProgram("::1");
			Assert.Contains("::1:Success", output);
			Assert.DoesNotContain("127.0.0.1", output);
		}

		[Fact]
		public void ProgramReportsAnAddressThatCannotBeResolvedAndTheOthers()
		{
			string output = RunProgram("no.such.host.invalid ::1");
			Assert.Contains("no.such.host.invalid:Unknown", output);
			Assert.Contains("::1:Success", output);
		}

		[Fact]
		public void ProgramPingsTheConfiguredAddressesWhenNoneIsGiven()
		{
			string output = RunProgram("");
			Assert.Contains("127.0.0.1:Success", output);
			Assert.Contains("localhost:Success", output);
		}

		[Fact]
		public void PingsGivesOneResultPerAddress()
		{
			PingClass ping = new PingClass();
			ping.Pings(new string[] { "127.0.0.1", "localhost" });
			ping.WaitPing();
			// The addresses are sorted before comparing, so the test does not depend on the order
			// in which results arrive.
			Assert.Equal(new string[] { "127.0.0.1", "localhost" }, ping.Results.Select(r => r.Address).OrderBy(a => a));
			Assert.All(ping.Results, r => Assert.Equal(IPStatus.Success, r.Reply.Status));
		}

		[Fact]
		public void PingsOfNoAddressEndsAtOnceWithNoResult()
		{
			PingClass ping = new PingClass();
			ping.Pings(new string[0]);
			// WaitPing is expected to return 0 when no address was given.
			Assert.Equal(0, ping.WaitPing());
			Assert.Empty(ping.Results);
		}

		[Fact]
		public void PingIsTrueWhenTheHostAnswers()
		{
			PingReply reply;
			Assert.True(PingClass.Ping("127.0.0.1", out reply));
			Assert.Equal(IPStatus.Success, reply.Status);
		}
	}
}
