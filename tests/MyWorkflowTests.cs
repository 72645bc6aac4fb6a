/*
 * Drives MyWorkflow through one submit-and-approve cycle per test. xUnit constructs the class anew
 * for each test and disposes it afterwards, so every test gets a fresh runtime, document and set
 * of handlers. The constructor wires the runtime as the host does, but the handlers only record
 * state: idle snapshots AssignedTo and the time since submit, while completion or termination
 * stores the outputs or the exception. SubmitAndApprove starts the workflow, waits for the idle,
 * approves, then waits for the end, and each fact asserts on what was recorded.
 */
namespace MIBERA.Workflow.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using System.Threading;
    using System.Workflow.Activities;
    using System.Workflow.Runtime;
    using MIBERA.Workflow.DocumentBase;
    using Xunit;

    /// <summary>
    /// Runs MyWorkflow as the web application does when btnSubmit is pressed.
    /// </summary>
    public class MyWorkflowTests : IDisposable
    {
        private readonly WorkflowRuntime runtime = new WorkflowRuntime();
        private readonly DocumentService documentService = new DocumentService();
        private readonly ManualResetEventSlim idled = new ManualResetEventSlim();
        private readonly ManualResetEventSlim ended = new ManualResetEventSlim();
        private readonly Stopwatch clock = new Stopwatch();
        private readonly Document document = new Document(new NameValueCollection());
        private string assignedAtIdle;
        private TimeSpan elapsedAtIdle;
        private Dictionary<string, object> outputs;
        private Exception failure;

        public MyWorkflowTests()
        {
            ExternalDataExchangeService exchange = new ExternalDataExchangeService();
            this.runtime.AddService(exchange);
            exchange.AddService(this.documentService);
            this.runtime.WorkflowIdled += (sender, e) =>
            {
                // Snapshotted while the workflow waits, so the assertion sees the user it waited
                // on rather than any later value.
                this.assignedAtIdle = this.document.AssignedTo;
                // The clock starts just before the workflow does, so this is the time from submit
                // to the first wait.
                this.elapsedAtIdle = this.clock.Elapsed;
                this.idled.Set();
            };
            this.runtime.WorkflowCompleted += (sender, e) =>
            {
                this.outputs = e.OutputParameters;
                this.ended.Set();
            };
            this.runtime.WorkflowTerminated += (sender, e) =>
            {
                this.failure = e.Exception;
                this.ended.Set();
            };
            this.runtime.StartRuntime();
        }

        public void Dispose()
        {
            this.runtime.Dispose();
        }

        [Fact]
        public void SubmitCopiesPostedFieldsAndDefaultsUnpostedOnes()
        {
            // These go into the same collection the workflow reads, so adding them before
            // SubmitAndApprove starts the workflow is enough.
            this.document.Fields.Add("wfTextBoxOnly12786", "Ann");
            this.document.Fields.Add("wfDropDownList12790Value", "7");
            this.SubmitAndApprove();
            Assert.Equal("Ann", this.outputs["wfTextBoxOnly12786"]);
            Assert.Equal("7", this.outputs["wfDropDownList12790Value"]);
            // chkDelete was never posted, so its value comes from the workflow's default for that
            // field, which the test expects to be empty.
            Assert.Equal("", this.outputs["chkDelete"]);
        }

        [Fact]
        public void WaitsAssignedToJdoeAfterTheDelayUntilApproved()
        {
            this.SubmitAndApprove();
            Assert.Equal("JDOE", this.assignedAtIdle);
            // Passing the elapsed time as the message shows it on failure; the check needs at
            // least one second between submit and the first idle.
            Assert.True(this.elapsedAtIdle >= TimeSpan.FromSeconds(1), this.elapsedAtIdle.ToString());
            Assert.NotNull(this.outputs);
        }

        private void SubmitAndApprove()
        {
            Guid instanceId = Guid.NewGuid();
            Dictionary<string, object> arguments = new Dictionary<string, object>();
            arguments.Add("Document", this.document);
            arguments.Add("WFInstanceID", instanceId);
            this.clock.Start();
            this.runtime.CreateWorkflow(typeof(MyWorkflow), arguments, instanceId).Start();
            // The ten-second bounds keep a workflow that never idles or never ends from hanging
            // the test run.
            Assert.True(this.idled.Wait(TimeSpan.FromSeconds(10)), "the workflow never waited for approval");
            // If ended is already set here, the workflow finished or terminated without waiting
            // for approval.
            Assert.False(this.ended.IsSet, "the workflow ended before approval");
            this.documentService.ApproveDocument(instanceId);
            Assert.True(this.ended.Wait(TimeSpan.FromSeconds(10)), "the workflow did not complete after approval");
            // Checked after the end, so a terminated run fails here with its exception recorded
            // rather than at a later output lookup.
            Assert.Null(this.failure);
        }
    }
}
