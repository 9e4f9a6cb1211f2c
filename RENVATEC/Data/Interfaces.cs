/*
 * Declares the two service contracts through which the site reaches its data. IMMSDataService
 * covers sign-in over an SPF session, users and roles, factories, machines, programs, reports,
 * notifications and workflows. ISPFService covers products and their CAD revisions, QDAS matching,
 * colour maps, sensor hubs and a current factory. Both hand out and take the model classes and
 * RENVATECUser. In the shown code, DataRepository calls IMMSDataService only through SaveEntity,
 * once per bundle entity to check it and once more to write it.
 */
using System;
using System.Collections.Generic;
using RENVATEC.Data.Models;
using SPF.Client.Administration;

namespace RENVATEC.Data.Interfaces
{
    /// <summary>The site's data over the signed-in SPF session: users, factories, machines, programs, reports, workflows.</summary>
    public interface IMMSDataService
    {
        /// <summary>
        /// Takes the account together with the site's server, vault, file-server and logging
        /// settings in one RENVATECParameters, and answers a RENVATECUser.
        /// </summary>
        RENVATECUser Login(RENVATECParameters parameters);
        void LogOut();
        RENVATECUser GetCurrentUser();
        IList<string> GetLoginUserPermissions();
        /// <summary>
        /// The SPFSession answered here is the type that ISPFService.InitializeProductsCache takes.
        /// </summary>
        SPFSession GetSPFSession();
        /// <summary>
        /// DataRepository first calls this with checkOnly true for every entity of a bundle, so
        /// that all are checked before any write. It then calls it once more per entity without
        /// checkOnly. The string answered becomes the entity's UID, and for an Added entity it is
        /// the real key that replaces the temporary one. entityState is Breeze's name for the
        /// state, such as Added, Modified or Deleted.
        /// </summary>
        string SaveEntity(object entity, string entityState, bool checkOnly = false);

        IList<RENVATECFactory> GetFactories();
        /// <summary>
        /// Selects the current factory by a name string, whereas ISPFService.SetCurrentFactory
        /// takes a whole RENVATECFactory.
        /// </summary>
        void SetCurrentFactory(string factoryName);
        IList<RENVATECSubFactory> GetSubFactories(string factoryUid);
        RENVATECFactory RefreshFactoryData(string factoryUID, bool isRefreshStatus);
        void SetUserFactoryRestrict(string userUID, List<RENVATECFactory> factories);
        IList<string> GetFactoryProductionCurrencyList();
        string CurrencyCodeMapper(string currencyCode);

        RENVATECMachine GetMachineData(string factoryUID, string machineUID);
        IList<string> GetMachineCategories();
        IList<string> GetMachineCategoryTypes(string categoryName);

        IList<RENVATECProgram> GetFactoryPrograms(string factoryUID, bool isCacheData);
        RENVATECProgram GetProgramData(string programUidOrName, string programVersion);
        void SetProgramData(string programUID, List<RENVATECFile> programFiles, List<RENVATECFile> restoreFiles, List<RENVATECFactory> factories);
        void SetProgramsMachinesRel(List<RENVATECProgram> programs, List<RENVATECMachine> machines);
        void SetProgramMachineRel(string programUID, string machineUID, bool isAddRelationship);
        object GetProgramScheduler();
        IList<string> DownloadProgram(string programUID, string machineUID);
        IList<string> DownloadProgramFiles(string programUID);
        void RunProgramDownloadTask(bool isAllPrograms, string programUID);
        IList<RENVATECFile> GetProgramTerminatedFiles(string programUID);

        IList<RENVATECUser> GetUsers();
        RENVATECUser GetUserData(string userUidOrName);
        IList<RENVATECRole> GetRENVATECRoles();
        IList<RENVATECRole> GetUserRENVATECRoles(string userUid);
        void SetUserRoles(string userUid, List<RENVATECRole> roles);
        void LockUser(string userName, string serverName, string siteName);
        object GetRENVATECOptions();

        IList<RENVATECReportData> CreateMachineUsingDetailChartData(string machineUID, DateTime startDate, DateTime endDate);
        IList<RENVATECExecuteRecord> CreateMachineUsingDetailTextData(string machineUID, DateTime startDate, DateTime endDate, bool isGetFromDB);
        /// <summary>
        /// Unlike its neighbours that take DateTime, this method and the rate, effective and
        /// status-hours methods take the start date, end date and work time as strings.
        /// </summary>
        IList<RENVATECReportData> CreateMachineUsingPieChartData(string machineUID, string startDate, string endDate, string workTime);
        IList<RENVATECReportData> CreateMachineUsingUptimeChartData(string machineUID, DateTime startDate, DateTime endDate);
        IList<RENVATECReportData> CreateMachineUsingRateChartData(List<RENVATECMachine> machines, string startDate, string endDate, string workTime);
        IList<RENVATECReportData> CreateMachineUsingEffectiveChartData(List<RENVATECMachine> machines, string startDate, string endDate, string workTime);
        IList<RENVATECReportData> CreateMachineStatusHours(List<RENVATECMachine> machines, string startDate, string endDate, string workTime);
        IList<RENVATECReportData> CreateUserRateChartData(List<RENVATECUser> users, DateTime startDate, DateTime endDate, string workTimeUnit);
        IList<RENVATECReportData> CreateMeasurementQualifiedChartData(List<RENVATECMachine> machines, DateTime startDate, DateTime endDate);
        IList<RENVATECReportData> CreateMeasurementQualifiedChartDataByFilter(string dateFilter);
        IList<RENVATECReport> SearchMeasurementReport(List<RENVATECMachine> machines, DateTime startDate, DateTime endDate, bool isGetFromDB);
        IList<RENVATECReport> SearchMeasurementReportByCount(string queryCount);
        string GetReportFileURL(string reportUID);
        IList<RENVATECActivity> SearchLogData(DateTime startDate, DateTime endDate, List<RENVATECUser> users, IList<string> operations, bool isGetFromDB, bool isNewestFirst);
        /// <summary>
        /// The span is given as a count of days, and each RENVATECInfoNotify answered carries a
        /// Type, Name, Content and Date.
        /// </summary>
        IList<RENVATECInfoNotify> GetNotifications(int days);
        IList<RENVATECFactory> CreateFactoriesDashboardReportData(string dateFilter);
        IList<RENVATECReportData> CreateDevicePerformanceDataForFactories(string dateFilter);
        IList<RENVATECReportData> CreateOperatorPerformanceDataForFactories(string dateFilter);

        IList<RENVATECWorkflow> GetWorkflows();
        IList<RENVATECWorkflowStep> GetWorkflowSteps(string workflowUid);
        void DeleteWorkflow(string workflowUid, string workflowObjectUid);
        /// <summary>
        /// The state arrives as a WorkflowStatus, whose members are Active, Paused, Completed and
        /// Rejected.
        /// </summary>
        void PauseResumeWorkflow(string workflowUid, string workflowObjectUid, WorkflowStatus workflowStatus);
        IList<RENVATECWorkflowStep> GetMyWorkflowSteps();
        IList<RENVATECWorkflowStepAction> GetActionsForMyTask(string workflowStepUid);
        /// <summary>
        /// The action arrives as a plain int, whereas GetActionsForMyTask answers items whose
        /// ActionType is a WorkflowStepActionType.
        /// </summary>
        void PerformWorkflowStep(string workflowStepUid, int workflowStepActionType, string comment, string messageToNextStep);
        void ReassignWorkflowStep(string workflowStepUid, IList<string> assigneeUids);
        void UpdateWorkflow(RENVATECWorkflow workflow, RENVATECWorkflowStep workflowStep);
        bool GetObjWorkflowIsActive(string objUid);
        IList<RENVATECWorkflow> GetObjWorkflowTemplates(string objUid);
        IList<RENVATECWorkflowStep> GetActiveWorkflowSteps(string objUid);
        void AttachWorkflowToObject(string objUID, string workflowTemplateUID);
    }

    /// <summary>Products, revisions and colour maps read from SPF, and the session's current factory.</summary>
    public interface ISPFService
    {
        /// <summary>
        /// Takes the session from IMMSDataService.GetSPFSession and answers a bool.
        /// </summary>
        bool InitializeProductsCache(SPFSession spfSession);
        IList<RENVATECPart> GetProductsList();
        IList<RENVATECPart> GetQdasPartsList(IDictionary<string, QDASPart> qdasParts);
        RENVATECPart GetProductPartTree(string productId);
        IList<MMSCADRevision> GetRevisions(string productId);
        IList<MMSCADRevision> GetCurrentRevisions();
        MMSCADRevision MatchQdasData(MMSCADRevision revisionData, IDictionary<string, QDASCharacteristic> qdasCharacteristics);
        /// <summary>
        /// Takes a URL of the kind MMSCADRevision.CadFileUrl holds and answers the file as raw
        /// bytes.
        /// </summary>
        byte[] GetCadFile(string cadFileUrl);
        ColorMapCriteria GetColorMapCriteria(string colorMapId);
        string SetColorMapCriteria(ColorMapCriteria colorMapCriteria);
        IList<PulseHub> GetAllAssignedHubs();
        /// <summary>
        /// This interface's current factory is set and read as a RENVATECFactory object, separately
        /// from IMMSDataService.SetCurrentFactory, which works by name.
        /// </summary>
        void SetCurrentFactory(RENVATECFactory factory);
        RENVATECFactory GetCurrentFactory();
    }
}
