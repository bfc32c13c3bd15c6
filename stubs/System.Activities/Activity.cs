// Stand-in for System.Activities, the .NET Framework's WF4 engine, which no package registry
// serves: the activity types that the project's activities derive from. Executor.cs runs them.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace System.Activities
{
    public abstract class Activity
    {
        private string _displayName;

        public string DisplayName
        {
            get { return _displayName ?? DefaultDisplayName; }
            set { _displayName = value; }
        }

        protected virtual Func<Activity> Implementation { get; set; }

        internal virtual string DefaultDisplayName
        {
            get
            {
                Type type = GetType();
                if (!type.IsGenericType)
                    return type.Name;
                var names = new List<string>();
                foreach (Type argument in type.GetGenericArguments())
                    names.Add(argument.Name);
                return type.Name.Split('`')[0] + "<" + string.Join(",", names) + ">";
            }
        }

        /// <summary>
        /// The arguments are the public Argument properties; a null one is bound to a new argument,
        /// so that the activity can read and write it while it runs.
        /// </summary>
        internal virtual List<KeyValuePair<string, Argument>> GetArguments()
        {
            var arguments = new List<KeyValuePair<string, Argument>>();
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!typeof(Argument).IsAssignableFrom(property.PropertyType) || property.GetIndexParameters().Length > 0)
                    continue;
                var argument = (Argument)property.GetValue(this, null);
                if (argument == null && property.CanWrite)
                {
                    argument = (Argument)Activator.CreateInstance(property.PropertyType);
                    property.SetValue(this, argument, null);
                }
                if (argument != null)
                    arguments.Add(new KeyValuePair<string, Argument>(property.Name, argument));
            }
            return arguments;
        }

        /// <summary>
        /// An activity built from others runs its implementation, which sees its arguments by name.
        /// </summary>
        internal virtual void InternalExecute(Scope scope, Executor executor)
        {
            Func<Activity> implementation = Implementation;
            if (implementation != null)
                executor.Execute(implementation(), scope, null);
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    public abstract class ActivityWithResult : Activity
    {
    }

    public abstract class Activity<TResult> : ActivityWithResult
    {
        public OutArgument<TResult> Result { get; set; }
    }

    public abstract class CodeActivity : Activity
    {
        protected abstract void Execute(CodeActivityContext context);

        internal override void InternalExecute(Scope scope, Executor executor)
        {
            Execute(new CodeActivityContext(scope));
        }
    }

    public abstract class CodeActivity<TResult> : Activity<TResult>
    {
        protected abstract TResult Execute(CodeActivityContext context);

        internal override void InternalExecute(Scope scope, Executor executor)
        {
            var context = new CodeActivityContext(scope);
            Result.Set(context, Execute(context));
        }
    }

    public abstract class NativeActivity : Activity
    {
        protected abstract void Execute(NativeActivityContext context);

        /// <summary>
        /// This empty body registers nothing, unlike WF4, whose base CacheMetadata finds the public
        /// arguments, variables and child activities by reflection. Here the executor gets the
        /// arguments from GetArguments, and only variables added through AddImplementationVariable
        /// are declared.
        /// </summary>
        protected virtual void CacheMetadata(NativeActivityMetadata metadata)
        {
        }

        internal override void InternalExecute(Scope scope, Executor executor)
        {
            var metadata = new NativeActivityMetadata();
            CacheMetadata(metadata);
            foreach (Variable variable in metadata.ImplementationVariables)
                executor.Declare(variable, scope);
            Execute(new NativeActivityContext(scope));
        }
    }

    public sealed class NativeActivityMetadata
    {
        internal readonly List<Variable> ImplementationVariables = new List<Variable>();

        internal NativeActivityMetadata()
        {
        }

        /// <summary>
        /// The children that the activity may schedule; this stand-in schedules none, and an
        /// activity that holds children reads them itself.
        /// </summary>
        public void SetChildrenCollection(Collection<Activity> children)
        {
        }

        public void AddImplementationVariable(Variable variable)
        {
            ImplementationVariables.Add(variable);
        }
    }

    /// <summary>
    /// What ActivityXamlServices gives for XAML with x:Class: x:Members become its properties.
    /// </summary>
    public sealed class DynamicActivity : Activity
    {
        public DynamicActivity()
        {
            Properties = new Collection<DynamicActivityProperty>();
        }

        public string Name { get; set; }

        public Collection<DynamicActivityProperty> Properties { get; private set; }

        public new Func<Activity> Implementation
        {
            get { return base.Implementation; }
            set { base.Implementation = value; }
        }

        internal override string DefaultDisplayName
        {
            get { return Name ?? base.DefaultDisplayName; }
        }

        internal override List<KeyValuePair<string, Argument>> GetArguments()
        {
            var arguments = new List<KeyValuePair<string, Argument>>();
            foreach (DynamicActivityProperty property in Properties)
            {
                if (!typeof(Argument).IsAssignableFrom(property.Type))
                    continue;
                if (property.Value == null)
                    property.Value = Activator.CreateInstance(property.Type);
                arguments.Add(new KeyValuePair<string, Argument>(property.Name, (Argument)property.Value));
            }
            return arguments;
        }
    }

    public sealed class DynamicActivityProperty
    {
        public string Name { get; set; }
        public Type Type { get; set; }
        public object Value { get; set; }
    }

    /// <summary>
    /// Nothing in this stub reads this attribute, so a required in argument that is left unbound
    /// starts from its type's default value. WF4 validation would reject such a workflow before it
    /// runs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RequiredArgumentAttribute : Attribute
    {
    }
}
