/*
 * Pings the command-line targets, or the comma-separated IP app setting when no arguments are
 * given, calls WaitPing before reading Results, then prints each address with its reply status.
 */
namespace Cping
{
    using System;
    using System.Configuration;
    using Pings;

    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Ctrl + C で終了します。");
            if (args.Length == 0)
            {
                var ip = ConfigurationManager.AppSettings["IP"];
                args = ip.Split(new char[] { ',' });
            }

            try
            {
                PingClass ping = new PingClass();
                ping.Pings(args);
                ping.WaitPing();

                foreach (Pings.PingEventArgs item in ping.Results)
                {
                    // A null Reply prints as Unknown instead of throwing on Reply.Status.
                    Console.WriteLine(item.Address + ":" + (item.Reply == null ? "Unknown" : item.Reply.Status.ToString()));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
            }
        }
    }
}
