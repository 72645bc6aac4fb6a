// A plain stand-in for Windows Workflow Foundation 3 (System.Workflow.*), which ships only with the
// .NET Framework on Windows: Mono has none and no registry serves it. Own code, written from this
// project's callers under WF3's names, with only the members they call.
namespace System.Workflow.ComponentModel.Compiler
{
}

namespace System.Workflow.ComponentModel.Design
{
}

namespace System.Workflow.Activities.Rules
{
}

namespace System.Workflow.ComponentModel.Serialization
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WorkflowMarkupSourceAttribute : Attribute
    {
        /// <summary>
        /// Both arguments are dropped here; the WF3 attribute keeps them as its FileName and
        /// MD5Digest properties.
        /// </summary>
        public WorkflowMarkupSourceAttribute(string fileName, string md5Digest)
        {
        }
    }
}

namespace System.Workflow.ComponentModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.CompilerServices;
    using System.Workflow.Runtime;

    public sealed class DependencyProperty
    {
        private static readonly Dictionary<string, DependencyProperty> registered = new Dictionary<string, DependencyProperty>();

        private DependencyProperty(Type propertyType)
        {
            this.PropertyType = propertyType;
        }

        public Type PropertyType { get; }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
        {
            DependencyProperty property = new DependencyProperty(propertyType);
            lock (registered)
            {
                registered.Add(ownerType.FullName + "." + name, property);
            }
            return property;
        }

        /// <summary>
        /// Returns the property registered under the name for the type or its nearest base, or null.
        /// </summary>
        public static DependencyProperty FromName(string propertyName, Type ownerType)
        {
            for (Type type = ownerType; type != null; type = type.BaseType)
            {
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                lock (registered)
                {
                    DependencyProperty property;
                    if (registered.TryGetValue(type.FullName + "." + propertyName, out property))
                    {
                        return property;
                    }
                }
            }
            return null;
        }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dependencyProperty)
        {
            object value;
            if (this.values.TryGetValue(dependencyProperty, out value))
            {
                return value;
            }
            return dependencyProperty.PropertyType.IsValueType ? Activator.CreateInstance(dependencyProperty.PropertyType) : null;
        }

        public void SetValue(DependencyProperty dependencyProperty, object value)
        {
            if (value != null && !dependencyProperty.PropertyType.IsInstanceOfType(value))
            {
                throw new ArgumentException("The value is not a " + dependencyProperty.PropertyType.FullName + ".", "value");
            }
            this.values[dependencyProperty] = value;
        }
    }

    /// <summary>
    /// Only Closed exists here; WF3 also has Initialized, Executing, Canceling, Compensating and
    /// Faulting.
    /// </summary>
    public enum ActivityExecutionStatus
    {
        Closed = 3
    }

    public sealed class ActivityExecutionContext
    {
        internal ActivityExecutionContext(WorkflowInstance instance)
        {
            this.Instance = instance;
        }

        internal WorkflowInstance Instance { get; }
    }

    public class Activity : DependencyObject
    {
        public string Name { get; set; }

        public CompositeActivity Parent { get; internal set; }

        protected virtual ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            return ActivityExecutionStatus.Closed;
        }

        internal ActivityExecutionStatus Run(ActivityExecutionContext executionContext)
        {
            return this.Execute(executionContext);
        }
    }

    public class CompositeActivity : Activity
    {
        public CompositeActivity()
        {
            this.Activities = new ActivityCollection(this);
        }

        public ActivityCollection Activities { get; }

        protected internal bool CanModifyActivities { get; set; }
    }

    public sealed class ActivityCollection : Collection<Activity>
    {
        private readonly CompositeActivity owner;

        internal ActivityCollection(CompositeActivity owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Activity item)
        {
            if (!this.owner.CanModifyActivities)
            {
                throw new InvalidOperationException("Activities can be added only while CanModifyActivities is true.");
            }
            item.Parent = this.owner;
            base.InsertItem(index, item);
        }
    }
}

namespace System.Workflow.Activities
{
    using System;
    using System.Reflection;
    using System.Threading;
    using System.Workflow.ComponentModel;
    using System.Workflow.Runtime;

    public class SequentialWorkflowActivity : CompositeActivity
    {
        /// <summary>
        /// Children run inline one after another on the caller's thread, and their returned status
        /// is ignored. WF3 instead schedules each child and closes the sequence when the last child
        /// closes.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            foreach (Activity activity in this.Activities)
            {
                activity.Run(executionContext);
            }
            return ActivityExecutionStatus.Closed;
        }
    }

    public sealed class DelayActivity : Activity
    {
        public TimeSpan TimeoutDuration { get; set; }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Blocks the workflow's thread and reports no idle. WF3's DelayActivity instead sets a
            // timer, and the instance goes idle until the timer fires.
            Thread.Sleep(this.TimeoutDuration);
            return ActivityExecutionStatus.Closed;
        }
    }

    public class HandleExternalEventActivity : Activity
    {
        public Type InterfaceType { get; set; }

        public string EventName { get; set; }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            executionContext.Instance.WaitFor(this.InterfaceType, this.EventName);
            return ActivityExecutionStatus.Closed;
        }
    }

    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class ExternalDataExchangeAttribute : Attribute
    {
    }

    public class ExternalDataEventArgs : EventArgs
    {
        public ExternalDataEventArgs(Guid instanceId)
        {
            this.InstanceId = instanceId;
        }

        public Guid InstanceId { get; }
    }

    /// <summary>
    /// Add it to the WorkflowRuntime before adding services to it.
    /// </summary>
    public class ExternalDataExchangeService
    {
        internal WorkflowRuntime Runtime { get; set; }

        public void AddService(object service)
        {
            foreach (Type interfaceType in service.GetType().GetInterfaces())
            {
                if (interfaceType.IsDefined(typeof(ExternalDataExchangeAttribute), false))
                {
                    foreach (EventInfo eventInfo in interfaceType.GetEvents())
                    {
                        EventHandler<ExternalDataEventArgs> deliver = (sender, e) => this.Runtime.GetWorkflow(e.InstanceId).Raise(interfaceType, eventInfo.Name);
                        eventInfo.AddEventHandler(service, deliver);
                    }
                }
            }
        }
    }
}

namespace System.Workflow.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Threading;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;

    public sealed class WorkflowRuntime : IDisposable
    {
        private readonly Dictionary<Guid, WorkflowInstance> instances = new Dictionary<Guid, WorkflowInstance>();

        public event EventHandler<WorkflowCompletedEventArgs> WorkflowCompleted;

        public event EventHandler<WorkflowTerminatedEventArgs> WorkflowTerminated;

        public event EventHandler<WorkflowEventArgs> WorkflowIdled;

        public void AddService(object service)
        {
            // Only the exchange service is kept, by giving it this runtime, and any other service
            // is dropped. WF3's runtime instead stores every service added and returns it from
            // GetService.
            ExternalDataExchangeService exchange = service as ExternalDataExchangeService;
            if (exchange != null)
            {
                exchange.Runtime = this;
            }
        }

        /// <summary>
        /// Nothing to start: each workflow instance runs on its own thread once started.
        /// </summary>
        public void StartRuntime()
        {
        }

        public WorkflowInstance CreateWorkflow(Type workflowType, Dictionary<string, object> namedArgumentValues, Guid instanceId)
        {
            Activity workflow = (Activity)Activator.CreateInstance(workflowType);
            foreach (KeyValuePair<string, object> argument in namedArgumentValues)
            {
                PropertyInfo property = workflowType.GetProperty(argument.Key);
                if (property == null)
                {
                    throw new ArgumentException(workflowType.FullName + " has no property " + argument.Key + ".", "namedArgumentValues");
                }
                property.SetValue(workflow, argument.Value, null);
            }
            WorkflowInstance instance = new WorkflowInstance(this, instanceId, workflow);
            lock (this.instances)
            {
                this.instances.Add(instanceId, instance);
            }
            return instance;
        }

        public WorkflowInstance GetWorkflow(Guid instanceId)
        {
            lock (this.instances)
            {
                return this.instances[instanceId];
            }
        }

        /// <summary>
        /// Holds nothing to release: workflow threads are background threads.
        /// </summary>
        public void Dispose()
        {
        }

        internal void OnIdled(WorkflowInstance instance)
        {
            this.WorkflowIdled?.Invoke(this, new WorkflowEventArgs(instance));
        }

        internal void OnCompleted(WorkflowInstance instance, Dictionary<string, object> outputParameters)
        {
            this.WorkflowCompleted?.Invoke(this, new WorkflowCompletedEventArgs(instance, outputParameters));
        }

        internal void OnTerminated(WorkflowInstance instance, Exception exception)
        {
            this.WorkflowTerminated?.Invoke(this, new WorkflowTerminatedEventArgs(instance, exception));
        }
    }

    public sealed class WorkflowInstance
    {
        private readonly WorkflowRuntime runtime;
        private readonly Activity workflow;
        private readonly List<string> raisedEvents = new List<string>();

        internal WorkflowInstance(WorkflowRuntime runtime, Guid instanceId, Activity workflow)
        {
            this.runtime = runtime;
            this.InstanceId = instanceId;
            this.workflow = workflow;
        }

        public Guid InstanceId { get; }

        public void Start()
        {
            Thread thread = new Thread(this.Run);
            thread.IsBackground = true;
            thread.Start();
        }

        internal void Raise(Type interfaceType, string eventName)
        {
            lock (this.raisedEvents)
            {
                this.raisedEvents.Add(interfaceType.FullName + "." + eventName);
                Monitor.PulseAll(this.raisedEvents);
            }
        }

        /// <summary>
        /// Takes the event if it was already raised; else reports the workflow idle and blocks until it is.
        /// </summary>
        internal void WaitFor(Type interfaceType, string eventName)
        {
            string key = interfaceType.FullName + "." + eventName;
            lock (this.raisedEvents)
            {
                if (this.raisedEvents.Remove(key))
                {
                    return;
                }
            }
            this.runtime.OnIdled(this);
            lock (this.raisedEvents)
            {
                while (!this.raisedEvents.Remove(key))
                {
                    Monitor.Wait(this.raisedEvents);
                }
            }
        }

        private void Run()
        {
            Dictionary<string, object> outputParameters = new Dictionary<string, object>();
            try
            {
                this.workflow.Run(new ActivityExecutionContext(this));
                foreach (PropertyInfo property in this.workflow.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    outputParameters.Add(property.Name, property.GetValue(this.workflow, null));
                }
            }
            catch (Exception exception)
            {
                this.runtime.OnTerminated(this, exception);
                return;
            }
            this.runtime.OnCompleted(this, outputParameters);
        }
    }

    public class WorkflowEventArgs : EventArgs
    {
        internal WorkflowEventArgs(WorkflowInstance instance)
        {
            this.WorkflowInstance = instance;
        }

        public WorkflowInstance WorkflowInstance { get; }
    }

    public class WorkflowCompletedEventArgs : WorkflowEventArgs
    {
        internal WorkflowCompletedEventArgs(WorkflowInstance instance, Dictionary<string, object> outputParameters)
            : base(instance)
        {
            this.OutputParameters = outputParameters;
        }

        public Dictionary<string, object> OutputParameters { get; }
    }

    public class WorkflowTerminatedEventArgs : WorkflowEventArgs
    {
        internal WorkflowTerminatedEventArgs(WorkflowInstance instance, Exception exception)
            : base(instance)
        {
            this.Exception = exception;
        }

        public Exception Exception { get; }
    }
}
