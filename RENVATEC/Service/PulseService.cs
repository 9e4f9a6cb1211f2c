using System;
using System.Collections.Generic;
using RENVATEC.Data;
using RENVATEC.Data.Models;
using RENVATEC.Unity.Attributes;
using RENVATEC.Service.Interfaces;

namespace RENVATEC.Service
{
    [IoC(IocBehavior.Enable, Lifetime = IocLifetime.PerApplication)]
    public class PulseService : IPulseService
    {
        public string SetAvailablePulseHubs(IList<PulseHub> hubs)
        {
            throw new NotImplementedException();
        }

        public IList<PulseHub> GetAvailablePulseHubs()
        {
            throw new NotImplementedException();
        }

        public IList<PulseHub> GetAssignedPulseHubs(IList<PulseHub> allHubs)
        {
            throw new NotImplementedException();
        }

        public IList<PulseHub> GetHubs()
        {
            throw new NotImplementedException();
        }

        public string SetECStatusMessages(IList<RENVATECStatus> statusData)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECStatus> GetECStatusMessages()
        {
            throw new NotImplementedException();
        }

        public PulseTypeStates GetMachineSensorStates(List<PulseSensor> sensors)
        {
            throw new NotImplementedException();
        }

        public PulseConfig GetPulseConfig(string pulseInterval, string renvatecWebInterval, string dataServerInterval, string dataServerName, string dataServerSiteName)
        {
            throw new NotImplementedException();
        }

        public PulseDashboardConfig GetPulseDashboardConfig(string enabled, string interval)
        {
            throw new NotImplementedException();
        }

    }
}
