// Stand-in for System.Activities, the .NET Framework's WF4 engine, which no package registry
// serves: it runs a workflow depth first on one thread, each activity with its arguments in a
// scope of its own.
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace System.Activities
{
    internal sealed class Location
    {
        public object Key;
        public string Name;
        public object Value;
    }

    /// <summary>
    /// The arguments and variables that an activity sees: its own, then those of the scopes
    /// around it.
    /// </summary>
    internal sealed class Scope
    {
        private readonly Scope _parent;
        private readonly List<Location> _locations = new List<Location>();

        public Scope(Scope parent)
        {
            _parent = parent;
        }

        public Scope Parent
        {
            get { return _parent; }
        }

        public void Declare(object key, string name, object value)
        {
            _locations.Add(new Location { Key = key, Name = name, Value = value });
        }

        public Location Find(object key)
        {
            for (Scope scope = this; scope != null; scope = scope._parent)
            {
                Location location = scope._locations.FirstOrDefault(l => ReferenceEquals(l.Key, key));
                if (location != null)
                    return location;
            }
            return null;
        }

        public Location FindByName(string name)
        {
            for (Scope scope = this; scope != null; scope = scope._parent)
            {
                Location location = scope._locations.FirstOrDefault(l => l.Name == name);
                if (location != null)
                    return location;
            }
            return null;
        }
    }

    internal sealed class Executor
    {
        public IDictionary<string, object> Run(Activity workflow, IDictionary<string, object> inputs)
        {
            return Execute(workflow, new Scope(null), inputs ?? new Dictionary<string, object>());
        }

        /// <summary>
        /// Runs an activity whose argument expressions are evaluated in environment, and gives the
        /// values of its out arguments by name.
        /// </summary>
        public IDictionary<string, object> Execute(Activity activity, Scope environment, IDictionary<string, object> inputs)
        {
            var scope = new Scope(environment);
            List<KeyValuePair<string, Argument>> arguments = activity.GetArguments();
            foreach (KeyValuePair<string, Argument> argument in arguments)
            {
                object value;
                // An input whose name matches no in argument is ignored without notice here. WF4
                // rejects inputs that do not fit the root activity's arguments.
                if (argument.Value.Direction != ArgumentDirection.In || inputs == null || !inputs.TryGetValue(argument.Key, out value))
                    value = argument.Value.Direction == ArgumentDirection.In && argument.Value.Expression != null
                        ? Evaluate(argument.Value.Expression, environment)
                        : DefaultValue(argument.Value.ArgumentType);
                scope.Declare(argument.Value, argument.Key, value);
            }

            activity.InternalExecute(scope, this);

            var outputs = new Dictionary<string, object>();
            foreach (KeyValuePair<string, Argument> argument in arguments.Where(a => a.Value.Direction == ArgumentDirection.Out))
                outputs[argument.Key] = scope.Find(argument.Value).Value;
            return outputs;
        }

        public object Evaluate(ActivityWithResult expression, Scope environment)
        {
            return Execute(expression, environment, null)["Result"];
        }

        public void Declare(Variable variable, Scope scope)
        {
            scope.Declare(variable, variable.Name, variable.DefaultExpression != null
                ? Evaluate(variable.DefaultExpression, scope)
                : DefaultValue(variable.Type));
        }

        private static object DefaultValue(Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }

    public static class WorkflowInvoker
    {
        public static IDictionary<string, object> Invoke(Activity workflow)
        {
            return Invoke(workflow, null);
        }

        /// <summary>
        /// Runs the workflow on this thread; an exception of an activity reaches the caller.
        /// </summary>
        public static IDictionary<string, object> Invoke(Activity workflow, IDictionary<string, object> inputs)
        {
            return new Executor().Run(workflow, inputs);
        }

        public static TResult Invoke<TResult>(Activity<TResult> workflow)
        {
            return (TResult)Invoke(workflow, null)["Result"];
        }
    }

    public enum UnhandledExceptionAction
    {
        Terminate
    }

    /// <summary>
    /// These arguments carry only the outputs here. WF4's arguments also give the completion state
    /// and, after termination, the exception that ended the workflow. So in this stub a failed run
    /// looks like a run with no outputs.
    /// </summary>
    public class WorkflowApplicationCompletedEventArgs : EventArgs
    {
        internal WorkflowApplicationCompletedEventArgs(IDictionary<string, object> outputs)
        {
            Outputs = outputs;
        }

        public IDictionary<string, object> Outputs { get; private set; }
    }

    public class WorkflowApplicationAbortedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// This class is empty in this stub. WF4's arguments carry the unhandled exception and the
    /// activity that threw it, so a handler here cannot tell what failed.
    /// </summary>
    public class WorkflowApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Runs a workflow on a thread of its own and reports its end through the handlers.
    /// </summary>
    public sealed class WorkflowApplication
    {
        private readonly Activity _workflow;
        private readonly IDictionary<string, object> _inputs;

        public WorkflowApplication(Activity workflowDefinition, IDictionary<string, object> inputs)
        {
            _workflow = workflowDefinition;
            _inputs = inputs;
        }

        public Action<WorkflowApplicationCompletedEventArgs> Completed { get; set; }
        public Action<WorkflowApplicationAbortedEventArgs> Aborted { get; set; }
        public Func<WorkflowApplicationUnhandledExceptionEventArgs, UnhandledExceptionAction> OnUnhandledException { get; set; }

        public void Run()
        {
            new Thread(RunInstance) { IsBackground = true }.Start();
        }

        private void RunInstance()
        {
            IDictionary<string, object> outputs;
            try
            {
                outputs = new Executor().Run(_workflow, _inputs);
            }
            catch (Exception)
            {
                // Terminate, the only action, ends the workflow; Completed then fires with no outputs.
                if (OnUnhandledException != null)
                    OnUnhandledException(new WorkflowApplicationUnhandledExceptionEventArgs());
                outputs = new Dictionary<string, object>();
            }
            if (Completed != null)
                Completed(new WorkflowApplicationCompletedEventArgs(outputs));
        }
    }
}
