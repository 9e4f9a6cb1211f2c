using System;
using System.Collections.Generic;
using RENVATEC.Data;
using RENVATEC.Data.Models;

namespace RENVATEC.Service
{
    public partial class RENVATECDataService
    {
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
