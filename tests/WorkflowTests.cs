/*
 * Seeds the store with an admin, two users jane and joe (joe in an inspectors role with empty
 * permissions), one machine m1, and two workflow templates, where Release holds three steps. It
 * then signs jane and joe in on separate clients. Each test drives the Breeze workflow endpoints
 * as these users, checking who sees which step and how actions move a run forward. The constructor
 * runs before every test and rewrites the whole store file.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RENVATEC.Tests
{
    /// <summary>Workflow templates attached to machines, and users acting on their steps.</summary>
    [Collection("Site")]
    public class WorkflowTests
    {
        private readonly SiteFixture site;
        private readonly HttpClient jane;
        private readonly HttpClient joe;

        public WorkflowTests(SiteFixture site)
        {
            this.site = site;
            // Steps are added and linked in order 3, 1, 2, so lists that come back as 1, 2, 3 show
            // ordering by StepNumber. s1 and s3 are assigned to single users and s2 to the
            // inspectors role; s2 also requires a comment.
            TestStore.WithAdmin().User("jane", "pw").User("joe", "pw")
                .Object("RENVATECRole", "inspectors", "Inspector", "IMMSRole", "Permissions", "")
                .Rel("RENVATECUserRole", "joe", "inspectors")
                .Object("RENVATECMachine", "m1", "CMM-1", "IMMSMachine")
                .Object("RENVATECWorkflow", "release", "Release", "IMMSWorkflow", "IsTemplate", "True", "ObjectClass", "RENVATECMachine")
                .Object("RENVATECWorkflow", "review", "Review", "IMMSWorkflow", "IsTemplate", "True", "ObjectClass", "RENVATECProgram")
                .Object("RENVATECWorkflowStep", "s3", "Sign off", "IMMSWorkflowStep", "StepNumber", "3", "Assignees", "admin", "Actions", "Complete;Reject")
                .Object("RENVATECWorkflowStep", "s1", "Prepare", "IMMSWorkflowStep", "StepNumber", "1", "Assignees", "jane", "Actions", "Approve;Reject")
                .Object("RENVATECWorkflowStep", "s2", "Inspect", "IMMSWorkflowStep", "StepNumber", "2", "Assignees", "inspectors", "Actions", "Approve;Reject", "IsCommentRequired", "True")
                .Rel("RENVATECWorkflowStep", "release", "s3").Rel("RENVATECWorkflowStep", "release", "s1").Rel("RENVATECWorkflowStep", "release", "s2")
                .WriteTo(site);
            jane = site.NewClient();
            // The sign-in answer is ignored; only the session cookie each client keeps matters.
            jane.SignIn("jane", "pw");
            joe = site.NewClient();
            joe.SignIn("joe", "pw");
        }

        [Fact]
        public void StepsPassFromUserToRoleUntilRejected()
        {
            // Only templates whose ObjectClass matches the machine's class are offered for m1, so
            // Review is left out.
            Assert.Equal(new[] { "Release" }, jane.GetJson("/api/Breeze/GetObjWorkflowTemplates?objUid=m1").Select(w => (string)w["Name"]));
            Assert.Equal(new[] { "Prepare", "Inspect", "Sign off" }, jane.GetJson("/api/Breeze/GetWorkflowSteps?workflowUid=release").Select(s => (string)s["Name"]));
            Assert.True(Ok(jane, "AttachWorkflowToObject?objUID=m1&workflowTemplateUID=release"));
            Assert.Equal("true", jane.Get("/api/Breeze/GetObjWorkflowIsActive?objUid=m1"));

            var mine = jane.GetJson("/api/Breeze/GetMyWorkflowSteps").Single();
            Assert.Equal("Prepare", (string)mine["Name"]);
            // The first step belongs to jane alone, so joe has nothing until she acts.
            Assert.Empty(joe.GetJson("/api/Breeze/GetMyWorkflowSteps"));
            Assert.Equal(new[] { "Approve", "Reject" }, jane.GetJson("/api/Breeze/GetActionsForMyTask?workflowStepUid=" + mine["UID"]).Select(a => (string)a["Name"]));
            // The message sent here must reappear as Message on the next step.
            Assert.True(Ok(jane, "PerformWorkflowStep?workflowStepUid=" + mine["UID"] + "&workflowStepActionType=1&pstrMsgToNextStep=ready"));

            var second = joe.GetJson("/api/Breeze/GetMyWorkflowSteps").Single();
            Assert.Equal("Inspect", (string)second["Name"]);
            Assert.Equal("ready", (string)second["Message"]);
            // All three calls on Inspect are refused: jane is not its assignee, joe uses another
            // action type, and joe sends an empty message to a step that requires a comment.
            Assert.False(Ok(jane, "PerformWorkflowStep?workflowStepUid=" + second["UID"] + "&workflowStepActionType=1&pstrMsgToNextStep=x"));
            Assert.False(Ok(joe, "PerformWorkflowStep?workflowStepUid=" + second["UID"] + "&workflowStepActionType=3&pstrMsgToNextStep=x"));
            Assert.False(Ok(joe, "PerformWorkflowStep?workflowStepUid=" + second["UID"] + "&workflowStepActionType=1&pstrMsgToNextStep="));

            // After reassignment, Inspect shows up in jane's own list.
            Assert.True(Ok(joe, "ReassignWorkflowStep?workflowStepUid=" + second["UID"] + "&userUID=jane&roleUID=inspectors"));
            Assert.Equal("Inspect", (string)jane.GetJson("/api/Breeze/GetMyWorkflowSteps").Single()["Name"]);
            string workflow = (string)second["WorkflowUID"];
            // While the run is paused with status 1, joe's action is refused; after status 0, the
            // same call succeeds.
            Assert.True(Ok(jane, "PauseResumeWorkflow?workflowUid=" + workflow + "&workflowObjectUid=m1&workflowStatus=1"));
            Assert.False(Ok(joe, "PerformWorkflowStep?workflowStepUid=" + second["UID"] + "&workflowStepActionType=4&pstrMsgToNextStep=no"));
            Assert.True(Ok(jane, "PauseResumeWorkflow?workflowUid=" + workflow + "&workflowObjectUid=m1&workflowStatus=0"));
            Assert.True(Ok(joe, "PerformWorkflowStep?workflowStepUid=" + second["UID"] + "&workflowStepActionType=4&pstrMsgToNextStep=no"));

            // Action type 4 ends the run: it is no longer active, no active steps remain, and the
            // third step stays Pending with an empty action and actor. Each step is rendered as
            // Status:ActionTaken:ActedBy.
            Assert.Equal("false", jane.Get("/api/Breeze/GetObjWorkflowIsActive?objUid=m1"));
            Assert.Empty(jane.GetJson("/api/Breeze/GetActiveWorkflowSteps?objUid=m1"));
            Assert.Equal(new[] { "Done:Approve:jane", "Done:Reject:joe", "Pending::" },
                jane.GetJson("/api/Breeze/GetWorkflowSteps?workflowUid=" + workflow).Select(s => s["Status"] + ":" + s["ActionTaken"] + ":" + s["ActedBy"]));
        }

        [Fact]
        public void LastStepCompletesAndDeletingDetaches()
        {
            // A separate admin client is needed because admin is the assignee of the last step.
            var admin = site.NewClient();
            admin.SignIn("admin", "admin");
            // The results of these setup calls are not checked; the later assertions show whether
            // they worked.
            Ok(admin, "AttachWorkflowToObject?objUID=m1&workflowTemplateUID=release");
            string step1 = (string)jane.GetJson("/api/Breeze/GetMyWorkflowSteps").Single()["UID"];
            Ok(jane, "PerformWorkflowStep?workflowStepUid=" + step1 + "&workflowStepActionType=1&pstrMsgToNextStep=a");
            string step2 = (string)joe.GetJson("/api/Breeze/GetMyWorkflowSteps").Single()["UID"];
            Ok(joe, "PerformWorkflowStep?workflowStepUid=" + step2 + "&workflowStepActionType=1&pstrMsgToNextStep=b");
            // After the two approvals, Sign off is the only active step.
            var last = admin.GetJson("/api/Breeze/GetActiveWorkflowSteps?objUid=m1").Single();
            Assert.Equal("Sign off", (string)last["Name"]);
            Ok(admin, "PerformWorkflowStep?workflowStepUid=" + last["UID"] + "&workflowStepActionType=3&pstrMsgToNextStep=");
            Assert.Equal("false", admin.Get("/api/Breeze/GetObjWorkflowIsActive?objUid=m1"));

            // The template can be attached again once the earlier run has finished; the new run's
            // UID is read from its active step.
            Ok(admin, "AttachWorkflowToObject?objUID=m1&workflowTemplateUID=release");
            string running = (string)admin.GetJson("/api/Breeze/GetActiveWorkflowSteps?objUid=m1").Single()["WorkflowUID"];
            // Deleting the running workflow detaches it from m1 and clears jane's pending step.
            Assert.True(Ok(admin, "DeleteWorkflow?workflowUid=" + running + "&workflowObjectUid=m1"));
            Assert.Equal("false", admin.Get("/api/Breeze/GetObjWorkflowIsActive?objUid=m1"));
            Assert.Empty(jane.GetJson("/api/Breeze/GetMyWorkflowSteps"));
        }

        [Fact]
        public void TemplatesAndStepsAreEdited()
        {
            // The JSON payloads travel in the query string, so they must be URL-encoded.
            var workflow = WebUtility.UrlEncode("{\"UID\":\"release\",\"Name\":\"Release 2\",\"ObjectClass\":\"RENVATECProgram\"}");
            var step = WebUtility.UrlEncode("{\"UID\":\"s1\",\"Name\":\"Prepare\",\"StepNumber\":4,\"AssigneeUIDs\":[\"joe\"],\"Actions\":\"Claim\"}");

            // One call renames the template, changes its class, and rewrites s1 with StepNumber 4
            // and joe as its only assignee.
            Assert.True(Ok(jane, "UpdateWorkflow?workflowJson=" + workflow + "&workflowStepJson=" + step));

            Assert.Equal(new[] { "Release 2", "Review" }, jane.GetJson("/api/Breeze/GetWorkflows").Select(w => (string)w["Name"]));
            var steps = jane.GetJson("/api/Breeze/GetWorkflowSteps?workflowUid=release");
            // Prepare moves to the end because its StepNumber 4 is now the highest.
            Assert.Equal(new[] { "Inspect", "Sign off", "Prepare" }, steps.Select(s => (string)s["Name"]));
            // AssigneeNames is a single string, which is just joe when joe is the only assignee.
            Assert.Equal("joe", (string)steps[2]["AssigneeNames"]);
        }

        private static bool Ok(HttpClient client, string action)
        {
            // Every workflow action answers a JSON object with an IsSuccess flag, while a
            // non-success HTTP status already fails the test inside GetJson.
            return (bool)client.GetJson("/api/Breeze/" + action)["IsSuccess"];
        }
    }
}
