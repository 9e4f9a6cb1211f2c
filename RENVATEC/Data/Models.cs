using System;
using System.Collections.Generic;

namespace RENVATEC.Data.Models
{
    /// <summary>The answer of an action that reports success and a message.</summary>
    public class BreezeQueryResult
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
    }

    /// <summary>A tab of Settings/ServerSettings.xml's CustomTabs.</summary>
    public class CustomPage
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public string Title { get; set; }
    }

    public class RENVATECFactory
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public string RENVATECFactoryProductionCurrency { get; set; }
        public IList<RENVATECMachine> RENVATECMachines { get; set; }
        /// <summary>The dashboard's figures over its period: hours of runs, reports in and out of tolerance.</summary>
        public double RunHours { get; set; }
        public int ReportsInTolerance { get; set; }
        public int ReportsOutOfTolerance { get; set; }
    }

    public class RENVATECSubFactory
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public string RENVATECFactoryUID { get; set; }
    }

    public class RENVATECMachine
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public string RENVATECFactoryUID { get; set; }
        public string RENVATECSubFactoryUID { get; set; }
        public string RENVATECMachineCategory { get; set; }
        public string RENVATECMachineType { get; set; }
        public double RENVATECMachineStandardTime { get; set; }
        public string RENVATECMachinePictureFile { get; set; }
        public string RENVATECMachineDownloadPath { get; set; }
        public string RENVATECFilePictureURL { get; set; }
        public string RENVATECFilePictureSmallURL { get; set; }
        public bool HasPulseData { get; set; }
        public IList<PulseHub> PulseHubs { get; set; }
        public IList<RENVATECMachineProgramRel> RENVATECMachineProgramRels { get; set; }
    }

    /// <summary>A program linked to a machine.</summary>
    public class RENVATECMachineProgramRel
    {
        public RENVATECProgram RENVATECProgram { get; set; }
    }

    public class RENVATECProgram
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string VersionNumber { get; set; }
        public string Note { get; set; }
        public string RENVATECProgramPictureFile { get; set; }
        public string RENVATECFilePictureURL { get; set; }
        /// <summary>The program's files in the vault, every version, current or older.</summary>
        public IList<RENVATECFile> RENVATECFiles { get; set; }
    }

    /// <summary>A file: uploaded (UploadPath, Filename), a version in the vault, or delivered to a machine.</summary>
    public class RENVATECFile
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string UploadPath { get; set; }
        public string Filename { get; set; }
        public int RENVATECFileVersion { get; set; }
        public bool IsCurrent { get; set; }
        public string RENVATECFileURL { get; set; }
        public string RENVATECFilePath { get; set; }
    }

    public class RENVATECRole
    {
        public string UID { get; set; }
        public string Name { get; set; }
        /// <summary>The permissions the role grants, separated by ';'.</summary>
        public string Permissions { get; set; }
    }

    public class RENVATECActivity
    {
        public DateTime OperationDate { get; set; }
        public string UserName { get; set; }
        public string Operation { get; set; }
        public string Note { get; set; }
    }

    /// <summary>One point or slice of a chart: Name and Data (Data2 for a second series), or joined lists.</summary>
    public class RENVATECReportData
    {
        public string Name { get; set; }
        public double Data { get; set; }
        public double Data2 { get; set; }
        public string DataList { get; set; }
        public string DataList1 { get; set; }
        public string Content { get; set; }
    }

    /// <summary>One run of a routine on a machine.</summary>
    public class RENVATECExecuteRecord
    {
        public RENVATECMachine RENVATECMachine { get; set; }
        public string RENVATECExecuteRecordRoutineName { get; set; }
        public string RENVATECExecuteRecordStartTimeString { get; set; }
        public string RENVATECExecuteRecordDuration { get; set; }
        public string Note { get; set; }
    }

    /// <summary>A measurement report of a machine.</summary>
    public class RENVATECReport
    {
        public string UID { get; set; }
        public RENVATECMachine RENVATECMachine { get; set; }
        public DateTime RENVATECReportDate { get; set; }
        public string RENVATECReportReportFile { get; set; }
        public bool IsAllDimensionsInTolerance { get; set; }
        public string Note { get; set; }
    }

    /// <summary>Something that needs attention: an out-of-tolerance report, a machine error or a machine near its expiry date.</summary>
    public class RENVATECInfoNotify
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }
        public DateTime Date { get; set; }
    }

    public class RENVATECMachineTemperature
    {
    }

    /// <summary>A status message of the edge-client service.</summary>
    public class RENVATECStatus
    {
        public DateTime Time { get; set; }
        public string Message { get; set; }
    }

    public enum WorkflowStatus
    {
        Active,
        Paused,
        Completed,
        Rejected
    }

    /// <summary>What a user does with a workflow step.</summary>
    public enum WorkflowStepActionType
    {
        Acknowledge,
        Approve,
        Claim,
        Complete,
        Reject
    }

    /// <summary>A workflow template, or a running workflow started from one on a machine or program (ObjectUID).</summary>
    public class RENVATECWorkflow
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsTemplate { get; set; }
        /// <summary>The class of the objects a template can be attached to (RENVATECMachine or RENVATECProgram).</summary>
        public string ObjectClass { get; set; }
        public WorkflowStatus Status { get; set; }
        public string TemplateUID { get; set; }
        public string ObjectUID { get; set; }
    }

    /// <summary>A step of a workflow, assigned to users or roles; Status Pending, Active or Done.</summary>
    public class RENVATECWorkflowStep
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string WorkflowUID { get; set; }
        public string ObjectUID { get; set; }
        public int StepNumber { get; set; }
        public List<string> AssigneeUIDs { get; set; }
        public string AssigneeNames { get; set; }
        /// <summary>The actions the step allows, names of WorkflowStepActionType separated by ';'.</summary>
        public string Actions { get; set; }
        public string Status { get; set; }
        /// <summary>The message the previous step handed on.</summary>
        public string Message { get; set; }
        public string TargetDate { get; set; }
        public bool IsCommentRequired { get; set; }
        public bool IsOverdue { get; set; }
        public bool IsPaused { get; set; }
        public string ActionTaken { get; set; }
        public string ActedBy { get; set; }
    }

    public class RENVATECWorkflowStepAction
    {
        public WorkflowStepActionType ActionType { get; set; }
        public string Name { get; set; }
    }

    #region Products

    /// <summary>A product or part, with its children in the assembly.</summary>
    public class RENVATECPart
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string RENVATECProductId { get; set; }
        public int QDASPartId { get; set; }
        public IList<RENVATECPart> PartChildren { get; set; }
        public IList<MMSCADRevision> CadRevisions { get; set; }
    }

    public class MMSCADRevision
    {
        public string UID { get; set; }
        public string RevisionNumber { get; set; }
        public string RevisionState { get; set; }
        public DateTime CreationDate { get; set; }
        public string CadFileUrl { get; set; }
        public IList<RENVATECInspectionPlan> InspectionPlans { get; set; }
        public bool QdasDataLoaded { get; set; }
        public string QdasCharacteristicIds { get; set; }
    }

    /// <summary>The kinds of inspection plan: a CIM plan or a Python program.</summary>
    public enum RENVATECPlanDataTypes
    {
        CIM,
        Python
    }

    public class RENVATECInspectionPlan
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string DataType { get; set; }
        public string Version { get; set; }
        public IList<RENVATECFeature> Features { get; set; }
    }

    public class RENVATECFeature
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string FeatureType { get; set; }
        public string Status { get; set; }
        public RENVATEC3DPoint Location { get; set; }
        public RENVATEC3DVector Direction { get; set; }
        public IList<RENVATECDimension> Dimensions { get; set; }
    }

    public class RENVATEC3DPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public class RENVATEC3DVector
    {
        public double I { get; set; }
        public double J { get; set; }
        public double K { get; set; }
    }

    public class RENVATECDimension
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public QDASCharacteristic Characteristic { get; set; }
    }

    /// <summary>The colour map of a part revision and the camera it is seen from.</summary>
    public class ColorMapCriteria
    {
        public string colorMapId { get; set; }
        public string colorMapType { get; set; }
        public int numberCycles { get; set; }
        public int cyclesPerSecond { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public double negativeLowerValue { get; set; }
        public double positiveLowerValue { get; set; }
        public int negativeStepCount { get; set; }
        public int positiveStepCount { get; set; }
        public string revisionId { get; set; }
        public string partId { get; set; }
        public string productId { get; set; }
        public double positionX { get; set; }
        public double positionY { get; set; }
        public double positionZ { get; set; }
        public double targetX { get; set; }
        public double targetY { get; set; }
        public double targetZ { get; set; }
        public double orientationW { get; set; }
        public double orientationX { get; set; }
        public double orientationY { get; set; }
        public double orientationZ { get; set; }
    }

    #endregion

    #region QDAS

    /// <summary>A part of the QDAS data: number (K1001, the SPF revision UID) and name (K1002).</summary>
    public class QDASPart
    {
        public int id { get; set; }
        public string number { get; set; }
        public string name { get; set; }
    }

    /// <summary>A characteristic: name "dimension.feature" (K2002), limits, and status "0" failure, "1" warning, "2" good.</summary>
    public class QDASCharacteristic
    {
        public int charId { get; set; }
        public string name { get; set; }
        public double lower { get; set; }
        public double upper { get; set; }
        public string status { get; set; }
    }

    public class QDASChartType
    {
        public int id { get; set; }
        public string name { get; set; }
    }

    public class QDASChartRequest
    {
        public int charId { get; set; }
        public int chartType { get; set; }
    }

    #endregion

    #region Pulse

    /// <summary>Which VOD frames: a machine's between two times.</summary>
    public class UXVODCriteria
    {
        public string MachineUID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public override string ToString()
        {
            return MachineUID + " " + StartDate.ToString("o") + " - " + EndDate.ToString("o");
        }
    }

    /// <summary>A VOD frame of a machine, and the theoretical binary it is compared with.</summary>
    public class VODFrameMetaData
    {
        public long Id { get; set; }
        public string MachineUID { get; set; }
        public DateTime TimeStamp { get; set; }
        public long TheoreticalId { get; set; }
    }

    public class PulseFactory
    {
        public PulseFactory()
        {
            PulseMachines = new List<PulseMachine>();
        }

        public string UID { get; set; }
        public string Name { get; set; }
        public List<PulseMachine> PulseMachines { get; set; }
    }

    /// <summary>A machine with its sensor hubs, its selected sensors and their states.</summary>
    public class PulseMachine : RENVATECMachine
    {
        public PulseMachine()
        {
            PulseSensors = new List<PulseSensor>();
            PulseTypeStates = new PulseTypeStates();
        }

        public List<PulseSensor> PulseSensors { get; set; }
        public PulseTypeStates PulseTypeStates { get; set; }
    }

    /// <summary>Sensor states: 0 alarm, 1 warning, 2 normal, 3 offline (the most urgent first).</summary>
    public class PulseTypeStates
    {
        public PulseTypeStates()
        {
            MachinePulseState = PulseSensor.Offline;
            TypeStates = new Dictionary<string, int>();
        }

        /// <summary>The most urgent state of the machine's sensors.</summary>
        public int MachinePulseState { get; set; }
        /// <summary>The most urgent state per sensor type.</summary>
        public Dictionary<string, int> TypeStates { get; set; }
    }

    /// <summary>A sensor hub (UID a GUID) with its sensors; LastUpdate is when the data server last heard of it.</summary>
    public class PulseHub
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public bool IsAssigned { get; set; }
        public DateTime LastUpdate { get; set; }
        public List<PulseSensor> PulseSensors { get; set; }
    }

    public class PulseSensor
    {
        public const int Offline = 3;

        public string UID { get; set; }
        public string Name { get; set; }
        public string SensorType { get; set; }
        public bool IsSelected { get; set; }
        /// <summary>The broker's current state (0 alarm, 1 warning, 2 normal, 3 offline).</summary>
        public int State { get; set; }
    }

    /// <summary>A reading of a sensor.</summary>
    public class PulseChartData
    {
        public DateTime TimeStamp { get; set; }
        public double Value { get; set; }
    }

    public class PulseConfig
    {
        public string PulseProcessingIntervalInSeconds { get; set; }
        public string RENVATECWebProcessingIntervalInSeconds { get; set; }
        public string DataServerProcessingIntervalInSeconds { get; set; }
        public string DataServerName { get; set; }
        public string DataServerSiteName { get; set; }
    }

    public class PulseDashboardConfig
    {
        public bool Enabled { get; set; }
        public int IntervalInSeconds { get; set; }
    }

    /// <summary>An event of a hub.</summary>
    public class PulseEvent
    {
        public string HubUID { get; set; }
        public int EventTypeId { get; set; }
        public DateTime TimeStamp { get; set; }
        public double Value { get; set; }
        public string Message { get; set; }
    }

    /// <summary>An event of a hub, with the machine the report asked for it by.</summary>
    public class PulseEventReport : PulseEvent
    {
        public string MachineUID { get; set; }
        public string MachineName { get; set; }
    }

    /// <summary>A hub of a machine, as an event report asks for it.</summary>
    public class PulseReportingMachineHub
    {
        public string MachineUID { get; set; }
        public string MachineName { get; set; }
        public string HubUID { get; set; }
    }

    /// <summary>The event type ids of each kind of event a report can filter on.</summary>
    public class PulseEventTypeIds
    {
        public List<int> TemperatureEventIdList { get { return new List<int> { 1, 2 }; } }
        public List<int> HumidityEventIdList { get { return new List<int> { 3, 4 }; } }
        public List<int> CrashEventIdList { get { return new List<int> { 5 }; } }
        public List<int> VibrationEventIdList { get { return new List<int> { 6, 7 }; } }
        public List<int> PressureEventIdList { get { return new List<int> { 8, 9 }; } }
        public List<int> LightEventIdList { get { return new List<int> { 10, 11 }; } }
        public List<int> PCDMISEventIdList { get { return new List<int> { 20, 21 }; } }
        public List<int> PCDMISControllerEventList { get { return new List<int> { 30 }; } }
    }

    #endregion
}
