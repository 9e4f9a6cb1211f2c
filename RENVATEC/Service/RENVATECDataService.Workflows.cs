/*
 * Keeps workflow templates and the running copies made from them, each with ordered steps linked
 * by the step relationship. AttachWorkflowToObject copies a template and its steps onto an object,
 * with the first step Active and the rest Pending. PerformWorkflowStep then hands the Active
 * status from step to step in StepNumber order. It ends the workflow as Completed after the last
 * step, or as Rejected on a rejection. Assignees and actions are stored on each step as
 * semicolon-joined text and split again whenever they are read. Each change is written as an
 * activity through Record.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RENVATEC.Data.Models;
using RENVATECStrings.Properties;
using SPF.Client.Schema.Interface;

namespace RENVATEC.Service
{
    /// <summary>
    /// Workflows: RENVATECWorkflow objects (IMMSWorkflow: IsTemplate, ObjectClass, Status,
    /// TemplateUID, Description) with their RENVATECWorkflowStep objects (IMMSWorkflowStep:
    /// StepNumber, Assignees, Actions, Status, Message, TargetDate, IsCommentRequired, ActionTaken,
    /// ActedBy) linked by RENVATECWorkflowStep; a running workflow hangs on its object by
    /// RENVATECObjectWorkflow.
    /// </summary>
    public partial class RENVATECDataService
    {
        /// <summary>
        /// WorkflowStepRel holds the same text as StepClass, but it names a relationship definition
        /// rather than a class; Copy creates objects of the two class names.
        /// </summary>
        private const string WorkflowClass = "RENVATECWorkflow";
        private const string StepClass = "RENVATECWorkflowStep";
        private const string WorkflowStepRel = "RENVATECWorkflowStep";
        private const string ObjectWorkflowRel = "RENVATECObjectWorkflow";

        /// <summary>The templates.</summary>
        public IList<RENVATECWorkflow> GetWorkflows()
        {
            // Only objects whose IsTemplate reads "True", in any case, pass. Running copies get
            // "False" when attached, so they are left out.
            return session.QueryObjects(WorkflowClass).Where(w => IsTrue(w, "IMMSWorkflow", "IsTemplate")).Select(ToWorkflow).OrderBy(w => w.Name).ToList();
        }

        /// <summary>A template's or running workflow's steps, in order.</summary>
        public IList<RENVATECWorkflowStep> GetWorkflowSteps(string workflowUid)
        {
            // Steps sorts by StepNumber, so a template and every copy made from it list their
            // steps in the same order.
            return Steps(session.GetObjectByUID(workflowUid)).Select(ToStep).ToList();
        }

        /// <summary>The running workflow leaves the object, its steps with it.</summary>
        public void DeleteWorkflow(string workflowUid, string workflowObjectUid)
        {
            IObject workflow = session.GetObjectByUID(workflowUid);
            // Find throws for an unknown object UID before anything is deleted, so a bad object
            // UID leaves the workflow whole.
            IObject obj = Find(workflowObjectUid);
            // The steps are gathered into a list first, so the loop doesn't enumerate
            // relationships while their objects are being deleted.
            foreach (IObject step in Steps(workflow).ToList())
            {
                session.DeleteObject(step);
            }
            session.DeleteObject(workflow);
            Record("Deleted workflow " + workflow.Name + " of " + obj.Name);
        }

        public void PauseResumeWorkflow(string workflowUid, string workflowObjectUid, WorkflowStatus workflowStatus)
        {
            IObject workflow = session.GetObjectByUID(workflowUid);
            // The enum name is stored as text, the same form RunningWorkflows compares and
            // ToWorkflow parses. Setting Active again lifts a pause, since PerformWorkflowStep
            // only refuses Paused.
            workflow.SetPropertyValue("IMMSWorkflow", "Status", workflowStatus.ToString());
            session.Commit(workflow);
            Record("Set workflow " + workflow.Name + " " + workflowStatus);
        }

        /// <summary>The active steps assigned to the signed-in user or one of their roles.</summary>
        public IList<RENVATECWorkflowStep> GetMyWorkflowSteps()
        {
            // Every step object is read, and MayAct reloads the user's roles for each Active one.
            // TargetDate is compared as its stored text.
            return session.QueryObjects(StepClass).Where(s => Property(s, "IMMSWorkflowStep", "Status") == "Active" && MayAct(s))
                .Select(ToStep).OrderBy(s => s.TargetDate).ToList();
        }

        /// <summary>The actions the step allows.</summary>
        public IList<RENVATECWorkflowStepAction> GetActionsForMyTask(string workflowStepUid)
        {
            // The display name is looked up under "Client_Workflow" plus the enum name, for
            // example "Client_WorkflowReject" for Reject. A key missing from the resources gives a
            // null Name.
            return Actions(session.GetObjectByUID(workflowStepUid)).Select(a => new RENVATECWorkflowStepAction
            {
                ActionType = a,
                Name = Resources.ResourceManager.GetString("Client_Workflow" + a)
            }).ToList();
        }

        /// <summary>
        /// Takes the action on an active step the user may act on, in a workflow that isn't paused:
        /// a rejection ends the workflow; any other action hands the message to the next step and
        /// activates it, or completes the workflow after the last step.
        /// </summary>
        public void PerformWorkflowStep(string workflowStepUid, int workflowStepActionType, string comment, string messageToNextStep)
        {
            IObject step = session.GetObjectByUID(workflowStepUid);
            // The step must be end 2 of exactly one step relationship. Single throws when there is
            // none or more than one.
            IObject workflow = step.GetEnd2Relationships().GetRels(WorkflowStepRel).GetEnd1s().Single();
            // The integer is cast without a range check. A value the step's Actions list doesn't
            // hold is refused by the Contains check below.
            var action = (WorkflowStepActionType)workflowStepActionType;
            // The checks all throw before any write, in this order: the step must be Active and
            // assigned to the user, the workflow must not be Paused, the action must be allowed,
            // and any required message must be present.
            if (Property(step, "IMMSWorkflowStep", "Status") != "Active" || !MayAct(step))
            {
                throw new InvalidOperationException("The step " + step.Name + " is not yours to act on.");
            }
            if (Property(workflow, "IMMSWorkflow", "Status") == WorkflowStatus.Paused.ToString())
            {
                throw new InvalidOperationException("The workflow " + workflow.Name + " is " + Resources.Client_WorkflowPaused.ToLowerInvariant() + ".");
            }
            if (!Actions(step).Contains(action))
            {
                throw new InvalidOperationException("The step " + step.Name + " allows no " + action + ".");
            }
            // When IsCommentRequired reads True, a null or empty messageToNextStep is refused.
            if (IsTrue(step, "IMMSWorkflowStep", "IsCommentRequired") && string.IsNullOrEmpty(messageToNextStep))
            {
                throw new InvalidOperationException(Resources.Client_Workflow_IsStepCommentRequired);
            }
            // The acting step is committed first, in its own commit, and the next step or the
            // workflow is committed after it.
            step.SetPropertyValue("IMMSWorkflowStep", "Status", "Done");
            step.SetPropertyValue("IMMSWorkflowStep", "ActionTaken", action.ToString());
            step.SetPropertyValue("IMMSWorkflowStep", "ActedBy", session.LoginUser.Name);
            session.Commit(step);
            // The next step is the first one in StepNumber order with a greater number, so gaps
            // are fine: with steps 10, 20 and 30, acting on 10 activates 20. A step sharing the
            // acting step's number is passed over. A rejection never looks for a next step.
            IObject next = action == WorkflowStepActionType.Reject ? null : Steps(workflow).FirstOrDefault(s => StepNumber(s) > StepNumber(step));
            if (next != null)
            {
                next.SetPropertyValue("IMMSWorkflowStep", "Status", "Active");
                next.SetPropertyValue("IMMSWorkflowStep", "Message", messageToNextStep);
                session.Commit(next);
            }
            else
            {
                // This runs on a rejection at any step, or on another action at the last step. A
                // rejection gives Rejected and any other action gives Completed.
                workflow.SetPropertyValue("IMMSWorkflow", "Status", (action == WorkflowStepActionType.Reject ? WorkflowStatus.Rejected : WorkflowStatus.Completed).ToString());
                session.Commit(workflow);
            }
            Record(action + " step " + step.Name + " of workflow " + workflow.Name);
        }

        /// <summary>The step is assigned to these users and roles instead.</summary>
        public void ReassignWorkflowStep(string workflowStepUid, IList<string> assigneeUids)
        {
            IObject step = session.GetObjectByUID(workflowStepUid);
            // The given list replaces the stored assignees outright. An empty list stores empty
            // text, so MayAct then lets no one act.
            step.SetPropertyValue("IMMSWorkflowStep", "Assignees", string.Join(";", assigneeUids));
            session.Commit(step);
            Record("Reassigned step " + step.Name);
        }

        /// <summary>Changes the fields of the workflow (a template) and of the step that are given.</summary>
        public void UpdateWorkflow(RENVATECWorkflow workflow, RENVATECWorkflowStep workflowStep)
        {
            // Either argument may be null, which skips that part. The template is looked up by the
            // UID of the workflow passed in.
            if (workflow != null)
            {
                IObject template = session.GetObjectByUID(workflow.UID);
                template.Name = workflow.Name;
                template.SetPropertyValue("IMMSWorkflow", "Description", workflow.Description);
                template.SetPropertyValue("IMMSWorkflow", "ObjectClass", workflow.ObjectClass);
                session.Commit(template);
                Record("Modified workflow " + workflow.Name);
            }
            if (workflowStep != null)
            {
                IObject step = session.GetObjectByUID(workflowStep.UID);
                step.Name = workflowStep.Name;
                // StepNumber is written in invariant-culture digits, the form StepNumber reads
                // back with ToInteger.
                step.SetPropertyValue("IMMSWorkflowStep", "StepNumber", workflowStep.StepNumber.ToString(CultureInfo.InvariantCulture));
                // A null AssigneeUIDs stores empty text, which clears the assignees.
                step.SetPropertyValue("IMMSWorkflowStep", "Assignees", string.Join(";", workflowStep.AssigneeUIDs ?? new List<string>()));
                step.SetPropertyValue("IMMSWorkflowStep", "Actions", workflowStep.Actions);
                step.SetPropertyValue("IMMSWorkflowStep", "TargetDate", workflowStep.TargetDate);
                // bool.ToString gives "True" or "False", which IsTrue compares without regard to
                // case.
                step.SetPropertyValue("IMMSWorkflowStep", "IsCommentRequired", workflowStep.IsCommentRequired.ToString());
                session.Commit(step);
                Record("Modified workflow step " + workflowStep.Name);
            }
        }

        /// <summary>Whether a running workflow of the object is active or paused.</summary>
        public bool GetObjWorkflowIsActive(string objUid)
        {
            // Only Active or Paused workflows count. One that is Completed or Rejected leaves the
            // object free.
            return RunningWorkflows(objUid).Any();
        }

        /// <summary>The templates made for the object's class.</summary>
        public IList<RENVATECWorkflow> GetObjWorkflowTemplates(string objUid)
        {
            // Templates match when their stored ObjectClass equals the object's ClassDefinitionUID
            // exactly. GetWorkflows has already kept only templates.
            string objectClass = session.GetObjectByUID(objUid).ClassDefinitionUID;
            return GetWorkflows().Where(w => w.ObjectClass == objectClass).ToList();
        }

        /// <summary>The active steps of the object's running workflows.</summary>
        public IList<RENVATECWorkflowStep> GetActiveWorkflowSteps(string objUid)
        {
            // Steps from all of the object's running workflows are merged into one flat list.
            return RunningWorkflows(objUid).SelectMany(Steps).Where(s => Property(s, "IMMSWorkflowStep", "Status") == "Active").Select(ToStep).ToList();
        }

        /// <summary>Starts a running workflow from the template on the object, its first step active.</summary>
        public void AttachWorkflowToObject(string objUID, string workflowTemplateUID)
        {
            IObject obj = Find(objUID);
            IObject template = session.GetObjectByUID(workflowTemplateUID);
            // Copy also carries over IsTemplate, TemplateUID and Status from the template, so the
            // next three lines overwrite them before the first commit.
            IObject workflow = Copy(template, WorkflowClass);
            workflow.SetPropertyValue("IMMSWorkflow", "IsTemplate", "False");
            workflow.SetPropertyValue("IMMSWorkflow", "TemplateUID", template.UID);
            workflow.SetPropertyValue("IMMSWorkflow", "Status", WorkflowStatus.Active.ToString());
            session.Commit(workflow);
            // The object is end 1 and the workflow end 2, the direction RunningWorkflows and
            // ToWorkflow read.
            session.CreateRelationship(ObjectWorkflowRel, obj, workflow);
            // Steps come in StepNumber order, so the lowest-numbered step becomes Active. Each
            // other template property, such as Message, is copied as the template has it.
            bool first = true;
            foreach (IObject templateStep in Steps(template))
            {
                IObject step = Copy(templateStep, StepClass);
                step.SetPropertyValue("IMMSWorkflowStep", "Status", first ? "Active" : "Pending");
                session.Commit(step);
                session.CreateRelationship(WorkflowStepRel, workflow, step);
                first = false;
            }
            Record("Attached workflow " + template.Name + " to " + obj.Name);
        }

        /// <summary>
        /// Makes a new object of the class with the source's name. It copies every property of
        /// every interface of the source by interface and property name, and it commits nothing
        /// itself.
        /// </summary>
        private IObject Copy(IObject source, string classDef)
        {
            IObject copy = session.CreateObject(classDef, source.Name);
            foreach (IInterface face in source.Interfaces)
            {
                foreach (IProperty property in face.Properties)
                {
                    copy.SetPropertyValue(face.Name, property.Name, property.Value);
                }
            }
            return copy;
        }

        private IEnumerable<IObject> RunningWorkflows(string objUid)
        {
            // The object is end 1 of the object-workflow relationship, so Related finds its
            // workflows by status text alone.
            return Related(session.GetObjectByUID(objUid), ObjectWorkflowRel).Where(w => Property(w, "IMMSWorkflow", "Status") == WorkflowStatus.Active.ToString()
                || Property(w, "IMMSWorkflow", "Status") == WorkflowStatus.Paused.ToString());
        }

        private static IEnumerable<IObject> Steps(IObject workflow)
        {
            return Related(workflow, WorkflowStepRel).OrderBy(StepNumber);
        }

        private static int StepNumber(IObject step)
        {
            // The step must carry the step interface with a StepNumber property.
            return step.Interfaces["IMMSWorkflowStep"].Properties["StepNumber"].ToInteger();
        }

        private static IEnumerable<WorkflowStepActionType> Actions(IObject step)
        {
            // Empty segments are dropped, so "Reject;;" yields only Reject. Enum.Parse throws
            // ArgumentException for a name the enum lacks.
            return (Property(step, "IMMSWorkflowStep", "Actions") ?? string.Empty).Split(';').Where(a => a.Length > 0)
                .Select(a => (WorkflowStepActionType)Enum.Parse(typeof(WorkflowStepActionType), a));
        }

        private static List<string> Assignees(IObject step)
        {
            // Empty segments are dropped, so ";a;;b" yields a and b.
            return (Property(step, "IMMSWorkflowStep", "Assignees") ?? string.Empty).Split(';').Where(a => a.Length > 0).ToList();
        }

        /// <summary>Whether the step is assigned to the signed-in user or one of their roles.</summary>
        private bool MayAct(IObject step)
        {
            // A match on the user's own UID or on any of their roles' UIDs is enough. This needs a
            // signed-in currentUser.
            var mine = GetUserRENVATECRoles(currentUser.UID).Select(r => r.UID).Concat(new[] { currentUser.UID });
            return Assignees(step).Intersect(mine).Any();
        }

        private RENVATECWorkflow ToWorkflow(IObject workflow)
        {
            return new RENVATECWorkflow
            {
                UID = workflow.UID,
                Name = workflow.Name,
                Description = Property(workflow, "IMMSWorkflow", "Description"),
                IsTemplate = IsTrue(workflow, "IMMSWorkflow", "IsTemplate"),
                ObjectClass = Property(workflow, "IMMSWorkflow", "ObjectClass"),
                Status = (WorkflowStatus)Enum.Parse(typeof(WorkflowStatus), Property(workflow, "IMMSWorkflow", "Status") ?? "Active"),
                TemplateUID = Property(workflow, "IMMSWorkflow", "TemplateUID"),
                ObjectUID = workflow.GetEnd2Relationships().GetRels(ObjectWorkflowRel).Select(r => r.End1UID).FirstOrDefault()
            };
        }

        private RENVATECWorkflowStep ToStep(IObject step)
        {
            // Each step rebuilds its parent workflow. Like PerformWorkflowStep, this needs exactly
            // one step relationship.
            RENVATECWorkflow workflow = ToWorkflow(step.GetEnd2Relationships().GetRels(WorkflowStepRel).GetEnd1s().Single());
            string targetDate = Property(step, "IMMSWorkflowStep", "TargetDate");
            List<string> assignees = Assignees(step);
            return new RENVATECWorkflowStep
            {
                UID = step.UID,
                Name = step.Name,
                WorkflowUID = workflow.UID,
                ObjectUID = workflow.ObjectUID,
                StepNumber = StepNumber(step),
                AssigneeUIDs = assignees,
                AssigneeNames = string.Join(";", assignees.Select(a => session.GetObjectByUID(a)).Where(a => a != null).Select(a => a.Name)),
                Actions = Property(step, "IMMSWorkflowStep", "Actions"),
                Status = Property(step, "IMMSWorkflowStep", "Status"),
                Message = Property(step, "IMMSWorkflowStep", "Message"),
                TargetDate = targetDate,
                IsCommentRequired = IsTrue(step, "IMMSWorkflowStep", "IsCommentRequired"),
                IsOverdue = !string.IsNullOrEmpty(targetDate) && Property(step, "IMMSWorkflowStep", "Status") == "Active" && ParseDate(targetDate) < DateTime.UtcNow,
                IsPaused = workflow.Status == WorkflowStatus.Paused,
                ActionTaken = Property(step, "IMMSWorkflowStep", "ActionTaken"),
                ActedBy = Property(step, "IMMSWorkflowStep", "ActedBy")
            };
        }
    }
}
