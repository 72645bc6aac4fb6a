/*
 * Defines a sequential workflow whose state is a set of string properties mirroring form fields,
 * plus an instance id, an initiator and a document, each stored through a registered dependency
 * property rather than a backing field. The constructor builds the activity tree once: a
 * page-import step for the submit button, an employee step, a one-second delay, and a
 * document-approval step, added to Activities in that order. The import step receives eight string
 * parameters whose names match eight of the properties declared here. Once construction ends, the
 * activity list is locked against further changes.
 */
namespace MIBERA
{    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Runtime;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;
    using MIBERA.Workflow.Activities;
    using MIBERA.Workflow.DocumentBase;

    #region Workflow Public Class

    /// <summary>
    /// The attribute ties this class to the workflow markup file it corresponds to, together with a
    /// checksum string for that file.
    /// </summary>
    [WorkflowMarkupSourceAttribute("C:\\inetpub\\wwwroot\\Workflow\\Runtime\\CurrentWorkflows\\CInetpubwwwrootWorkflowWebUserFormsTriningForm.aspx.btnSubmit.xoml", "76A3A3E472D9291DEA47B0E023827B8A")]
    public class MyWorkflow : SquentialWF
    {
        #region Workflow Public Properties

        /// <summary>
        /// Each Register call names the property with the same string as the CLR wrapper below,
        /// gives the value type, and gives this class as owner; the wrapper reads and writes
        /// through that key, so the string and the wrapper name must stay identical.
        /// </summary>
        public static DependencyProperty wfDropDownList12790ValueProperty = System.Workflow.ComponentModel.DependencyProperty.Register("wfDropDownList12790Value", typeof(System.String), typeof(MIBERA.MyWorkflow));

public String wfDropDownList12790Value
        {
            get
            {
                // GetValue returns object, so the cast is needed; for a string property that was
                // never set this yields null rather than an empty string.
                return ((String)(this.GetValue(MIBERA.MyWorkflow.wfDropDownList12790ValueProperty)));
            }
            set
            {
                this.SetValue(MIBERA.MyWorkflow.wfDropDownList12790ValueProperty, value);
            }
        }

public static DependencyProperty wfDropDownList12790TextProperty = System.Workflow.ComponentModel.DependencyProperty.Register("wfDropDownList12790Text", typeof(System.String), typeof(MIBERA.MyWorkflow));

public String wfDropDownList12790Text
        {
            get
            {
                return ((String)(this.GetValue(MIBERA.MyWorkflow.wfDropDownList12790TextProperty)));
            }
            set
            {
                this.SetValue(MIBERA.MyWorkflow.wfDropDownList12790TextProperty, value);
            }
        }

public static DependencyProperty chkDeleteProperty = System.Workflow.ComponentModel.DependencyProperty.Register("chkDelete", typeof(System.String), typeof(MIBERA.MyWorkflow));

public String chkDelete
        {
            get
            {
                return ((String)(this.GetValue(MIBERA.MyWorkflow.chkDeleteProperty)));
            }
            set
            {
                this.SetValue(MIBERA.MyWorkflow.chkDeleteProperty, value);
            }
        }

/// <summary>
/// All text box values are kept as strings, matching the StringType given to their parameters in
/// the import step.
/// </summary>
public static DependencyProperty wfTextBoxOnly12798Property = System.Workflow.ComponentModel.DependencyProperty.Register("wfTextBoxOnly12798", typeof(System.String), typeof(MIBERA.MyWorkflow));

public String wfTextBoxOnly12798
        {
            get
            {
                return ((String)(this.GetValue(MIBERA.MyWorkflow.wfTextBoxOnly12798Property)));
            }
            set
            {
                this.SetValue(MIBERA.MyWorkflow.wfTextBoxOnly12798Property, value);
            }
        }

public static DependencyProperty wfTextBoxOnly12796Property = System.Workflow.ComponentModel.DependencyProperty.Register("wfTextBoxOnly12796", typeof(System.String), typeof(MIBERA.MyWorkflow));

public String wfTextBoxOnly12796
        {
            get
            {
                return ((String)(this.GetValue(MIBERA.MyWorkflow.wfTextBoxOnly12796Property)));
            }
            set
            {
                this.SetValue(MIBERA.MyWorkflow.wfTextBoxOnly12796Property, value);
            }
        }

public static DependencyProperty wfTextBoxOnly12792Property = System.Workflow.ComponentModel.DependencyProperty.Register("wfTextBoxOnly12792", typeof(System.String), typeof(MIBERA.MyWorkflow));

public String wfTextBoxOnly12792
        {
            get
            {
                return ((String)(this.GetValue(MIBERA.MyWorkflow.wfTextBoxOnly12792Property)));
            }
            set
            {
                this.SetValue(MIBERA.MyWorkflow.wfTextBoxOnly12792Property, value);
            }
        }

public static DependencyProperty wfTextBoxOnly12801Property = System.Workflow.ComponentModel.DependencyProperty.Register("wfTextBoxOnly12801", typeof(System.String), typeof(MIBERA.MyWorkflow));

public String wfTextBoxOnly12801
        {
            get
            {
                return ((String)(this.GetValue(MIBERA.MyWorkflow.wfTextBoxOnly12801Property)));
            }
            set
            {
                this.SetValue(MIBERA.MyWorkflow.wfTextBoxOnly12801Property, value);
            }
        }

public static DependencyProperty wfTextBoxOnly12786Property = System.Workflow.ComponentModel.DependencyProperty.Register("wfTextBoxOnly12786", typeof(System.String), typeof(MIBERA.MyWorkflow));

public String wfTextBoxOnly12786
        {
            get
            {
                return ((String)(this.GetValue(MIBERA.MyWorkflow.wfTextBoxOnly12786Property)));
            }
            set
            {
                this.SetValue(MIBERA.MyWorkflow.wfTextBoxOnly12786Property, value);
            }
        }

/// <summary>
/// Unlike the other properties this one is a value type, so the getter unboxes to Guid.
/// </summary>
public static DependencyProperty WFInstanceIDProperty = System.Workflow.ComponentModel.DependencyProperty.Register("WFInstanceID", typeof(System.Guid), typeof(MIBERA.MyWorkflow));
        public Guid WFInstanceID
        {
            get
            {
                return ((Guid)(this.GetValue(MIBERA.MyWorkflow.WFInstanceIDProperty)));
            }
            set
            {
                this.SetValue(MIBERA.MyWorkflow.WFInstanceIDProperty, value);
            }
        }

/// <summary>
/// Nothing in this class assigns Initiator; it stays unset unless a caller sets it.
/// </summary>
public static DependencyProperty InitiatorProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Initiator", typeof(System.String), typeof(MIBERA.MyWorkflow));
        public String Initiator
        {
            get
            {
                return ((String)(this.GetValue(MIBERA.MyWorkflow.InitiatorProperty)));
            }
            set
            {
                this.SetValue(MIBERA.MyWorkflow.InitiatorProperty, value);
            }
        }

/// <summary>
/// Typed as the IDocument interface; this is separate from the approval activity's own Document,
/// which construction sets to null.
/// </summary>
public static DependencyProperty DocumentProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Document", typeof(MIBERA.Workflow.DocumentBase.IDocument), typeof(MIBERA.MyWorkflow));
        public IDocument Document
        {
            get
            {
                return ((IDocument)(this.GetValue(MIBERA.MyWorkflow.DocumentProperty)));
            }
            set
            {
                this.SetValue(MIBERA.MyWorkflow.DocumentProperty, value);
            }
        }

        #endregion
        #region Designer generated code

        #region Member Variables

        /// <summary>
        /// These four fields hold the child activities created in InitializeComponent; they are
        /// kept as fields so the same instances are both configured and added to Activities.
        /// </summary>
        private MIBERA.Workflow.Activities.ApproveDocumentActivity approveDocumentActivity1;
        /// <summary>
        /// Configured with TimeoutDuration parsed from "00:00:01", i.e. a one-second delay between
        /// the employee step and the approval step.
        /// </summary>
        private System.Workflow.Activities.DelayActivity delayActivity1;
        private MIBERA.Workflow.Activities.EmployeeActivity employeeActivity1;
        private MIBERA.Workflow.Activities.ImportPageActivity importPageActivity1;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public MyWorkflow()
        {
            // InitializeComponent first sets CanModifyActivities to true, which the workflow model
            // requires before child activities can be added, and sets it back to false at the end.
            // It gives the approval step the "RaiseApproveDocumentWorkflowEvent" event name on
            // IDocumentService, and ties the import step to "btnSubmit". That step gets eight
            // parameters, all StringType with an empty Value, whose Name strings repeat the
            // property names above. Renaming a property without its parameter would therefore
            // break the match. The workflow Category is set to Account.
            InitializeComponent();
        }

        /// <summary>
        /// Initialize workflow activities
        /// </summary>
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            MIBERA.Workflow.Activities.Parameter parameter1 = new MIBERA.Workflow.Activities.Parameter();
            MIBERA.Workflow.Activities.Parameter parameter2 = new MIBERA.Workflow.Activities.Parameter();
            MIBERA.Workflow.Activities.Parameter parameter3 = new MIBERA.Workflow.Activities.Parameter();
            MIBERA.Workflow.Activities.Parameter parameter4 = new MIBERA.Workflow.Activities.Parameter();
            MIBERA.Workflow.Activities.Parameter parameter5 = new MIBERA.Workflow.Activities.Parameter();
            MIBERA.Workflow.Activities.Parameter parameter6 = new MIBERA.Workflow.Activities.Parameter();
            MIBERA.Workflow.Activities.Parameter parameter7 = new MIBERA.Workflow.Activities.Parameter();
            MIBERA.Workflow.Activities.Parameter parameter8 = new MIBERA.Workflow.Activities.Parameter();
            System.Collections.Generic.List<MIBERA.Workflow.Activities.Parameter> dynamicprops1 = new System.Collections.Generic.List<MIBERA.Workflow.Activities.Parameter>();
            this.approveDocumentActivity1 = new MIBERA.Workflow.Activities.ApproveDocumentActivity();
            this.delayActivity1 = new System.Workflow.Activities.DelayActivity();
            this.employeeActivity1 = new MIBERA.Workflow.Activities.EmployeeActivity();
            this.importPageActivity1 = new MIBERA.Workflow.Activities.ImportPageActivity();
            // 
            // approveDocumentActivity1
            // 
            this.approveDocumentActivity1.ActionTitle = "Approve";
            this.approveDocumentActivity1.Document = null;
            this.approveDocumentActivity1.EventName = "RaiseApproveDocumentWorkflowEvent";
            this.approveDocumentActivity1.InterfaceType = typeof(MIBERA.Workflow.DocumentBase.IDocumentService);
            this.approveDocumentActivity1.Name = "approveDocumentActivity1";
            // 
            // delayActivity1
            // 
            this.delayActivity1.Name = "delayActivity1";
            this.delayActivity1.TimeoutDuration = System.TimeSpan.Parse("00:00:01");
            // 
            // employeeActivity1
            // 
            this.employeeActivity1.EmployeeName = "Jane Doe";
            this.employeeActivity1.Name = "employeeActivity1";
            this.employeeActivity1.UserEmail = "j.doe@company.example";
            this.employeeActivity1.UserName = "JDOE";
            // 
            // importPageActivity1
            // 
            this.importPageActivity1.ActionButton = "btnSubmit";
            parameter1.Name = "wfTextBoxOnly12786";
            parameter1.Type = MIBERA.Workflow.Activities.ParameterType.StringType;
            parameter1.Value = "";
            parameter2.Name = "wfTextBoxOnly12801";
            parameter2.Type = MIBERA.Workflow.Activities.ParameterType.StringType;
            parameter2.Value = "";
            parameter3.Name = "wfTextBoxOnly12792";
            parameter3.Type = MIBERA.Workflow.Activities.ParameterType.StringType;
            parameter3.Value = "";
            parameter4.Name = "wfTextBoxOnly12796";
            parameter4.Type = MIBERA.Workflow.Activities.ParameterType.StringType;
            parameter4.Value = "";
            parameter5.Name = "wfTextBoxOnly12798";
            parameter5.Type = MIBERA.Workflow.Activities.ParameterType.StringType;
            parameter5.Value = "";
            parameter6.Name = "chkDelete";
            parameter6.Type = MIBERA.Workflow.Activities.ParameterType.StringType;
            parameter6.Value = "";
            parameter7.Name = "wfDropDownList12790Text";
            parameter7.Type = MIBERA.Workflow.Activities.ParameterType.StringType;
            parameter7.Value = "";
            parameter8.Name = "wfDropDownList12790Value";
            parameter8.Type = MIBERA.Workflow.Activities.ParameterType.StringType;
            parameter8.Value = "";
            dynamicprops1.Add(parameter1);
            dynamicprops1.Add(parameter2);
            dynamicprops1.Add(parameter3);
            dynamicprops1.Add(parameter4);
            dynamicprops1.Add(parameter5);
            dynamicprops1.Add(parameter6);
            dynamicprops1.Add(parameter7);
            dynamicprops1.Add(parameter8);
            this.importPageActivity1.DynamicProperties = dynamicprops1;
            this.importPageActivity1.FilePath = @"C:\inetpub\wwwroot\Workflow\web\userforms\TriningForm.aspx";
            this.importPageActivity1.Name = "importPageActivity1";

            this.Activities.Add(this.importPageActivity1);
            this.Activities.Add(this.employeeActivity1);
            this.Activities.Add(this.delayActivity1);
            this.Activities.Add(this.approveDocumentActivity1);

            this.Category = MIBERA.Workflow.DocumentBase.Category.Account;
            this.Name = "MyWorkflow";
            this.CanModifyActivities = false;
        }

        #endregion
    }
    #endregion
}
