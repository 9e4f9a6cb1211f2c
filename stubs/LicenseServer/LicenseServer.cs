// Stand-in for the licence server (it can't be had here): a WCF service on this machine that
// always refuses, checking out no licence and counting none. Usage: LicenseServer.exe ADDRESS
using System;
using System.ServiceModel;
using System.Threading;
using QDAS;

namespace LicenseServer
{
    public class LicenseServer : ILicenseService
    {
        public static void Main(string[] args)
        {
            var host = new ServiceHost(typeof(LicenseServer), new Uri(args[0]));
            host.AddServiceEndpoint(typeof(ILicenseService), new BasicHttpBinding(), "");
            host.Open();
            Console.WriteLine("Licence server stand-in: " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public bool Checkout(string licType)
        {
            return false;
        }

        public void Checkin(string licType)
        {
        }

        public int GetLicenseCount(string licType)
        {
            return 0;
        }
    }
}
