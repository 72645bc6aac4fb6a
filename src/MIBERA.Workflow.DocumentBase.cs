/*
 * Holds the document a workflow carries, which is the posted form fields plus the user it waits
 * on, and the external-data-exchange contract that lets the host approve it.
 * DocumentService.ApproveDocument raises the interface event with an instance id, and the exchange
 * service that hooked the event routes it to the instance with that id. SquentialWF adds a
 * Category kept as a dependency property, so activities can reach it by name.
 */
namespace MIBERA.Workflow.DocumentBase
{
    using System;
    using System.Collections.Specialized;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;

    public enum Category
    {
        Account
    }

    public interface IDocument
    {
        /// <summary>
        /// The posted form, by control ID.
        /// </summary>
        NameValueCollection Fields { get; }

        /// <summary>
        /// User name of the employee the document waits on.
        /// </summary>
        string AssignedTo { get; set; }
    }

    public class Document : IDocument
    {
        public Document(NameValueCollection fields)
        {
            // The collection is kept, not copied, so fields added to it after construction are
            // still seen by the workflow.
            this.Fields = fields;
        }

        public NameValueCollection Fields { get; }

        public string AssignedTo { get; set; }
    }

    [ExternalDataExchange]
    public interface IDocumentService
    {
        event EventHandler<ExternalDataEventArgs> RaiseApproveDocumentWorkflowEvent;
    }

    public class DocumentService : IDocumentService
    {
        public event EventHandler<ExternalDataEventArgs> RaiseApproveDocumentWorkflowEvent;

        public void ApproveDocument(Guid instanceId)
        {
            // With no handler attached, because the service was never added to an exchange, the
            // call does nothing.
            this.RaiseApproveDocumentWorkflowEvent?.Invoke(this, new ExternalDataEventArgs(instanceId));
        }
    }

    public class SquentialWF : SequentialWorkflowActivity
    {
        /// <summary>
        /// Registered under SquentialWF's full type name plus "Category", which is how a lookup by
        /// name finds it for this type and its subclasses.
        /// </summary>
        public static DependencyProperty CategoryProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Category", typeof(MIBERA.Workflow.DocumentBase.Category), typeof(MIBERA.Workflow.DocumentBase.SquentialWF));

        public Category Category
        {
            get
            {
                return ((Category)(this.GetValue(MIBERA.Workflow.DocumentBase.SquentialWF.CategoryProperty)));
            }
            set
            {
                this.SetValue(MIBERA.Workflow.DocumentBase.SquentialWF.CategoryProperty, value);
            }
        }
    }
}
