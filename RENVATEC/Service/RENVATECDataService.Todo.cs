using System;
using System.Collections.Generic;
using RENVATEC.Data;
using RENVATEC.Data.Models;

namespace RENVATEC.Service
{
    public partial class RENVATECDataService
    {
        public IList<RENVATECReportData> CreateMachineUsingDetailChartData(string machineUID, DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECExecuteRecord> CreateMachineUsingDetailTextData(string machineUID, DateTime startDate, DateTime endDate, bool isGetFromDB)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECReportData> CreateMachineUsingPieChartData(string machineUID, string startDate, string endDate, string workTime)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECReportData> CreateMachineUsingUptimeChartData(string machineUID, DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECReportData> CreateMachineUsingRateChartData(List<RENVATECMachine> machines, string startDate, string endDate, string workTime)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECReportData> CreateMachineUsingEffectiveChartData(List<RENVATECMachine> machines, string startDate, string endDate, string workTime)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECReportData> CreateMachineStatusHours(List<RENVATECMachine> machines, string startDate, string endDate, string workTime)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECReportData> CreateUserRateChartData(List<RENVATECUser> users, DateTime startDate, DateTime endDate, string workTimeUnit)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECReportData> CreateMeasurementQualifiedChartData(List<RENVATECMachine> machines, DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECReportData> CreateMeasurementQualifiedChartDataByFilter(string dateFilter)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECReport> SearchMeasurementReport(List<RENVATECMachine> machines, DateTime startDate, DateTime endDate, bool isGetFromDB)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECReport> SearchMeasurementReportByCount(string queryCount)
        {
            throw new NotImplementedException();
        }

        public string GetReportFileURL(string reportUID)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECActivity> SearchLogData(DateTime startDate, DateTime endDate, List<RENVATECUser> users, IList<string> operations, bool isGetFromDB, bool isNewestFirst)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECInfoNotify> GetNotifications(int days)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECFactory> CreateFactoriesDashboardReportData(string dateFilter)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECReportData> CreateDevicePerformanceDataForFactories(string dateFilter)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECReportData> CreateOperatorPerformanceDataForFactories(string dateFilter)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECWorkflow> GetWorkflows()
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECWorkflowStep> GetWorkflowSteps(string workflowUid)
        {
            throw new NotImplementedException();
        }

        public void DeleteWorkflow(string workflowUid, string workflowObjectUid)
        {
            throw new NotImplementedException();
        }

        public void PauseResumeWorkflow(string workflowUid, string workflowObjectUid, WorkflowStatus workflowStatus)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECWorkflowStep> GetMyWorkflowSteps()
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECWorkflowStepAction> GetActionsForMyTask(string workflowStepUid)
        {
            throw new NotImplementedException();
        }

        public void PerformWorkflowStep(string workflowStepUid, int workflowStepActionType, string comment, string messageToNextStep)
        {
            throw new NotImplementedException();
        }

        public void ReassignWorkflowStep(string workflowStepUid, IList<string> assigneeUids)
        {
            throw new NotImplementedException();
        }

        public void UpdateWorkflow(RENVATECWorkflow workflow, RENVATECWorkflowStep workflowStep)
        {
            throw new NotImplementedException();
        }

        public bool GetObjWorkflowIsActive(string objUid)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECWorkflow> GetObjWorkflowTemplates(string objUid)
        {
            throw new NotImplementedException();
        }

        public IList<RENVATECWorkflowStep> GetActiveWorkflowSteps(string objUid)
        {
            throw new NotImplementedException();
        }

        public void AttachWorkflowToObject(string objUID, string workflowTemplateUID)
        {
            throw new NotImplementedException();
        }
    }
}
