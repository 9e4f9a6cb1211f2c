/*
 * Declares the service contracts for the QDAS web service and licences, the data server, the hub
 * and status data the edge-client service posts, and the sensor broker. PulseService implements
 * IPulseService as one instance for the whole application. EdgeClientService implements
 * IMMSEdgeClientService, one per session, and its connect must run before GetSensorStates can
 * return broker states; until then, each sensor passed in comes back offline.
 */
using System;
using System.Collections.Generic;
using RENVATEC.Data;
using RENVATEC.Data.Models;

namespace RENVATEC.Service.Interfaces
{
    /// <summary>The QDAS web service and the licence server.</summary>
    public interface IQDASService
    {
        bool QDASEnabled { get; set; }
        void Disconnect();
        IDictionary<string, QDASPart> GetAllParts();
        IDictionary<string, QDASCharacteristic> GetCharacteristicsWithStatus(string revisionUID);
        List<QDASChartType> GetChartTypes();
        string GetChart(QDASChartRequest chartRequest);
        string getSessionState();
        bool CheckoutLicense(RENVATECLicType licType);
        void CheckinLicense(RENVATECLicType licType);
        int CheckLicenseCount(RENVATECLicType licType);
    }

    /// <summary>The data server: VOD frames, sensor hubs of machines, readings and hub events.</summary>
    public interface IDataServerService
    {
        bool enabled { get; set; }
        string bindingType { get; set; }
        string dataServerName { get; set; }
        string dataServerSiteName { get; set; }
        void connect();
        void close();
        bool VODFramesExist(UXVODCriteria criteria);
        IList<VODFrameMetaData> getVODFrameMetaData(UXVODCriteria criteria);
        byte[] getVODFrame(long id);
        byte[] getTheoreticalBinary(long id);
        IList<PulseMachine> GetMachineHubs(IList<RENVATECMachine> machines);
        bool SetMachineHubRelationship(string machineUID, string machineName, List<PulseHub> hubs);
        IList<PulseChartData> GetSensorData(string sensorId, int selectedTimeSpan);
        IList<string> GetAssignedHubs();
        IList<PulseEvent> GetLatestHubEventsForWeb(List<string> hubs, int count);
        PulseHub GetHubSettings(string hubUID);
        bool SetDefaultHub(PulseHub hub);
        IList<PulseEventReport> GetHubEventsByDate(List<PulseReportingMachineHub> hubs, List<int> eventIds, DateTime startDate, DateTime endDate);
        IList<PulseEventReport> GetLatestHubEventsForReporting(List<PulseReportingMachineHub> hubs, List<int> eventIds, int count);
        IList<PulseHub> GetHubLastUpdateData(List<string> hubs);
    }

    /// <summary>What the edge-client service posts: available hubs and status messages.</summary>
    public interface IPulseService
    {
        /// <summary>
        /// In PulseService the new list replaces the old one, and the answer is a count text such
        /// as "3 hubs".
        /// </summary>
        string SetAvailablePulseHubs(IList<PulseHub> hubs);
        IList<PulseHub> GetAvailablePulseHubs();
        /// <summary>
        /// In PulseService each given hub is swapped for the posted hub with the same UID, if there
        /// is one, and kept as given otherwise.
        /// </summary>
        IList<PulseHub> GetAssignedPulseHubs(IList<PulseHub> allHubs);
        IList<PulseHub> GetHubs();
        /// <summary>
        /// In PulseService messages are only appended, so the count it returns keeps growing across
        /// calls.
        /// </summary>
        string SetECStatusMessages(IList<RENVATECStatus> statusData);
        IList<RENVATECStatus> GetECStatusMessages();
        /// <summary>
        /// In PulseService the lowest State value wins, overall and per SensorType; a null type is
        /// grouped under the empty string.
        /// </summary>
        PulseTypeStates GetMachineSensorStates(List<PulseSensor> sensors);
        PulseConfig GetPulseConfig(string pulseInterval, string renvatecWebInterval, string dataServerInterval, string dataServerName, string dataServerSiteName);
        PulseDashboardConfig GetPulseDashboardConfig(string enabled, string interval);
    }

    /// <summary>The sensor broker, reached through Service.RENVATECEdgeClient's client.</summary>
    public interface IMMSEdgeClientService
    {
        /// <summary>
        /// EdgeClientService builds its binding and endpoint from these values inside connect, so
        /// they must be set before connect is called.
        /// </summary>
        bool enabled { get; set; }
        string bindingType { get; set; }
        string serverName { get; set; }
        string portNumber { get; set; }
        string siteName { get; set; }
        void connect();
        List<PulseSensor> GetSensorStates(List<PulseSensor> sensors);
    }
}
