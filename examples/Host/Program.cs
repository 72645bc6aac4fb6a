/*
 * Runs one document-approval workflow from the command line: the arguments become a posted form,
 * which is wrapped in a Document and passed to MyWorkflow with the user's name and a fresh
 * instance id. Each time the workflow idles, the console asks for approval, and Enter forwards it
 * through DocumentService to that instance. The main thread blocks on one event, which completion,
 * termination or closed input all set. The exit code is 0 only when the workflow completed.
 */
namespace MIBERA.Host
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Threading;
    using System.Workflow.Activities;
    using System.Workflow.Runtime;
    using MIBERA.Workflow.DocumentBase;

    /// <summary>
    /// Does the web application's part when btnSubmit is pressed on TriningForm.aspx. Each argument
    /// is a posted form field, name=value.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            NameValueCollection form = new NameValueCollection();
            foreach (string argument in args)
            {
                // Only the first '=' splits, so "a=b=c" becomes field a with value "b=c". An
                // argument with no '=' becomes a field of that whole name with an empty value.
                int equals = argument.IndexOf('=');
                // Repeated names are all kept, and NameValueCollection's indexer returns their
                // values joined by commas.
                form.Add(equals < 0 ? argument : argument.Substring(0, equals), equals < 0 ? "" : argument.Substring(equals + 1));
            }
            Document document = new Document(form);
            Guid instanceId = Guid.NewGuid();
            // Stays 1 unless the completed handler runs, so termination and end of input both give
            // exit code 1.
            int exitCode = 1;
            using (ManualResetEventSlim ended = new ManualResetEventSlim())
            using (WorkflowRuntime runtime = new WorkflowRuntime())
            {
                ExternalDataExchangeService exchange = new ExternalDataExchangeService();
                runtime.AddService(exchange);
                DocumentService documentService = new DocumentService();
                // Adding the service hooks its approval event, so that raising it later resumes
                // the workflow instance whose id it carries.
                exchange.AddService(documentService);
                runtime.WorkflowIdled += (sender, e) =>
                {
                    Console.WriteLine("The document waits for " + document.AssignedTo + "'s approval; press Enter to approve.");
                    // Null means standard input is closed: the wait is released without approving,
                    // which leaves exitCode at 1.
                    if (Console.ReadLine() == null)
                    {
                        ended.Set();
                        return;
                    }
                    // The id routes the approval to this instance; the handler runs again at each
                    // later idle.
                    documentService.ApproveDocument(e.WorkflowInstance.InstanceId);
                };
                runtime.WorkflowCompleted += (sender, e) =>
                {
                    foreach (KeyValuePair<string, object> parameter in e.OutputParameters)
                    {
                        Console.WriteLine(parameter.Key + " = " + parameter.Value);
                    }
                    exitCode = 0;
                    ended.Set();
                };
                runtime.WorkflowTerminated += (sender, e) =>
                {
                    Console.WriteLine(e.Exception.Message);
                    ended.Set();
                };
                runtime.StartRuntime();

                Dictionary<string, object> arguments = new Dictionary<string, object>();
                arguments.Add("Document", document);
                arguments.Add("Initiator", Environment.UserName);
                arguments.Add("WFInstanceID", instanceId);
                runtime.CreateWorkflow(typeof(MyWorkflow), arguments, instanceId).Start();
                // Blocks until one of the three handlers sets the event; only then are the runtime
                // and the event disposed.
                ended.Wait();
            }
            return exitCode;
        }
    }
}
