// Stand-in for the TrackIt server (not served here): starts the server from the command line.
using System;
using System.Threading;

namespace TrackItServer
{
    public static class Program
    {
        /// <summary>
        /// TrackItServer.exe port user password [--token-minutes N] [--version V]
        /// </summary>
        public static int Main(string[] p_arrArguments)
        {
            if (p_arrArguments.Length < 3 || p_arrArguments.Length % 2 == 0 || !int.TryParse(p_arrArguments[0], out int iPort))
            {
                Console.Error.WriteLine("usage: TrackItServer.exe port user password [--token-minutes N] [--version V]");
                return 2;
            }

            int iMinutes = 60;
            string strVersion = "1.1.0.0";
            for (int i = 3; i < p_arrArguments.Length; i += 2)
            {
                if (p_arrArguments[i] == "--token-minutes")
                {
                    iMinutes = int.Parse(p_arrArguments[i + 1]);
                }
                else if (p_arrArguments[i] == "--version")
                {
                    strVersion = new Version(p_arrArguments[i + 1]).ToString();
                }
                else
                {
                    Console.Error.WriteLine("unknown option " + p_arrArguments[i]);
                    return 2;
                }
            }

            using (var oServer = new TrackItServer(iPort, p_arrArguments[1], p_arrArguments[2], iMinutes, strVersion))
            {
                oServer.Start();
                Console.WriteLine($"TrackIt server {strVersion} listening on http://127.0.0.1:{iPort}/ (Ctrl+C to stop)");
                var oStop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; oStop.Set(); };
                oStop.WaitOne();
            }

            return 0;
        }
    }
}
