using System;
using System.Collections.Generic;
using System.ServiceModel;
using RENVATEC.Data.Models;

namespace RENVATEC.Service
{
    /// <summary>The data server (Web.config endpoints basic and wsHttp): VOD frames, hubs of machines, readings and hub events.</summary>
    [ServiceContract]
    public interface IDataServer
    {
        [OperationContract]
        List<VODFrameMetaData> GetVODFrameMetaData(UXVODCriteria criteria);

        [OperationContract]
        byte[] GetVODFrame(long id);

        [OperationContract]
        byte[] GetTheoreticalBinary(long id);

        /// <summary>The machines (of those UIDs) that have hubs, each with its hubs.</summary>
        [OperationContract]
        List<PulseMachine> GetMachineHubs(List<string> machineUIDs);

        [OperationContract]
        bool SetMachineHubs(string machineUID, string machineName, List<PulseHub> hubs);

        /// <summary>The sensor's readings of the last hours.</summary>
        [OperationContract]
        List<PulseChartData> GetSensorData(string sensorId, int hours);

        /// <summary>The UIDs of the hubs some machine has.</summary>
        [OperationContract]
        List<string> GetAssignedHubs();

        [OperationContract]
        PulseHub GetHubSettings(string hubUID);

        [OperationContract]
        bool SetHubSettings(string hubUID, PulseHub hub);

        /// <summary>The hubs' latest events of those types (any type for none), newest first, at most count.</summary>
        [OperationContract]
        List<PulseEvent> GetLatestEvents(List<string> hubUIDs, List<int> eventTypeIds, int count);

        /// <summary>The hubs' events of those types between the dates, newest first.</summary>
        [OperationContract]
        List<PulseEvent> GetEventsByDate(List<string> hubUIDs, List<int> eventTypeIds, DateTime startDate, DateTime endDate);

        [OperationContract]
        List<PulseHub> GetHubLastUpdates(List<string> hubUIDs);
    }
}
