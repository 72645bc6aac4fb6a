/*
 * Defines the activities a workflow built on these types runs. Each one reads or writes its parent
 * workflow's properties by name through dependency properties, not through references.
 * ImportPageActivity copies form fields, or per-field defaults, out of the parent's Document into
 * parent properties. EmployeeActivity records which user the document waits on, and
 * ApproveDocumentActivity is an external-event wait that the document service releases.
 */
namespace MIBERA.Workflow.Activities
{
    using System.Collections.Generic;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using MIBERA.Workflow.DocumentBase;

    public enum ParameterType
    {
        StringType
    }

    public class Parameter
    {
        public string Name { get; set; }

        public ParameterType Type { get; set; }

        /// <summary>
        /// Taken when the form posted no field of this name.
        /// </summary>
        public string Value { get; set; }
    }

    /// <summary>
    /// Copies each posted form field into the workflow property registered under the same name.
    /// </summary>
    public class ImportPageActivity : Activity
    {
        public string ActionButton { get; set; }

        public string FilePath { get; set; }

        public List<Parameter> DynamicProperties { get; set; }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // The parent type, or one of its bases, must register a dependency property named
            // Document that holds an IDocument.
            IDocument document = (IDocument)this.Parent.GetValue(DependencyProperty.FromName("Document", this.Parent.GetType()));
            foreach (Parameter parameter in this.DynamicProperties)
            {
                // NameValueCollection gives null only for a name that was never posted, so a field
                // posted empty stays empty and is not replaced by the default. Each Name must also
                // be a dependency property of the parent, and a null DynamicProperties list makes
                // the foreach throw.
                this.Parent.SetValue(DependencyProperty.FromName(parameter.Name, this.Parent.GetType()), document.Fields[parameter.Name] ?? parameter.Value);
            }
            return ActivityExecutionStatus.Closed;
        }
    }

    public class EmployeeActivity : Activity
    {
        public string EmployeeName { get; set; }

        public string UserEmail { get; set; }

        public string UserName { get; set; }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            IDocument document = (IDocument)this.Parent.GetValue(DependencyProperty.FromName("Document", this.Parent.GetType()));
            // Sets the user that the host names while the workflow waits for approval.
            document.AssignedTo = this.UserName;
            return ActivityExecutionStatus.Closed;
        }
    }

    /// <summary>
    /// All waiting comes from the base class, which needs InterfaceType and EventName set to the
    /// service interface and its event.
    /// </summary>
    public class ApproveDocumentActivity : HandleExternalEventActivity
    {
        public string ActionTitle { get; set; }

        public IDocument Document { get; set; }
    }
}
