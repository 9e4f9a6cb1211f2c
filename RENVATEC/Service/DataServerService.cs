using System;
using System.Collections.Generic;
using RENVATEC.Data;
using RENVATEC.Data.Models;
using RENVATEC.Unity.Attributes;
using RENVATEC.Service.Interfaces;

namespace RENVATEC.Service
{
    [IoC(IocBehavior.Enable, Lifetime = IocLifetime.PerSession)]
    public class DataServerService : IDataServerService
    {
        public bool enabled { get; set; }
        public string bindingType { get; set; }
        public string dataServerName { get; set; }
        public string dataServerSiteName { get; set; }
        public void connect()
        {
            throw new NotImplementedException();
        }

        public void close()
        {
        }

        public bool VODFramesExist(UXVODCriteria criteria)
        {
            throw new NotImplementedException();
        }

        public object getVODFrameMetaData(UXVODCriteria criteria)
        {
            throw new NotImplementedException();
        }

        public byte[] getVODFrame(long id)
        {
            throw new NotImplementedException();
        }

        public byte[] getTheoreticalBinary(long id)
        {
            throw new NotImplementedException();
        }

        public IList<PulseMachine> GetMachineHubs(IList<RENVATECMachine> machines)
        {
            throw new NotImplementedException();
        }

        public bool SetMachineHubRelationship(string machineUID, string machineName, List<PulseHub> hubs)
        {
            throw new NotImplementedException();
        }

        public IList<PulseChartData> GetSensorData(string sensorId, int selectedTimeSpan)
        {
            throw new NotImplementedException();
        }

        public IList<string> GetAssignedHubs()
        {
            throw new NotImplementedException();
        }

        public IList<PulseEvent> GetLatestHubEventsForWeb(List<string> hubs, int count)
        {
            throw new NotImplementedException();
        }

        public PulseHub GetHubSettings(string hubUID)
        {
            throw new NotImplementedException();
        }

        public bool SetDefaultHub(PulseHub hub)
        {
            throw new NotImplementedException();
        }

        public IList<PulseEventReport> GetHubEventsByDate(List<PulseReportingMachineHub> hubs, List<int> eventIds, DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException();
        }

        public IList<PulseEventReport> GetLatestHubEventsForReporting(List<PulseReportingMachineHub> hubs, List<int> eventIds, int count)
        {
            throw new NotImplementedException();
        }

        public IList<PulseHub> GetHubLastUpdateData(List<string> hubs)
        {
            throw new NotImplementedException();
        }

    }
}
