// The stand-in device's command line (see Device.cs): a stand-in for the device's web menu, for
// running and testing the tool here.
using System;
using System.Collections.Generic;
using System.Threading;

namespace DeviceStub
{
    public class Program
    {
        /// <summary>
        /// DeviceStub [--password P] [--old] ADDRESS... : one device on port 80 of each loopback
        /// address, until the program is stopped.
        /// </summary>
        public static void Main(string[] args)
        {
            string password = "admin";
            bool old = false;
            List<string> addresses = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--password") password = args[++i];
                else if (args[i] == "--old") old = true;
                else addresses.Add(args[i]);
            }
            if (addresses.Count == 0)
            {
                Console.Error.WriteLine("usage: DeviceStub [--password P] [--old] 127.0.0.2 [127.0.0.3 ...]");
                Environment.Exit(2);
            }
            foreach (string address in addresses)
            {
                new Device(address, password, old).Start();
                Console.WriteLine("device on http://" + address + "/ (admin password '" + password + "'" + (old ? ", old" : "") + ")");
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
