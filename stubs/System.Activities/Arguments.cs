// Stand-in for System.Activities, the .NET Framework's WF4 engine, which no package registry
// serves: arguments, variables and the contexts through which a running activity reads and writes
// them. Their values live in the Scope of the running activity (Executor.cs).
using System.Activities.Expressions;

namespace System.Activities
{
    public enum ArgumentDirection
    {
        In,
        Out
    }

    public abstract class Argument
    {
        internal Argument(Type argumentType, ArgumentDirection direction)
        {
            ArgumentType = argumentType;
            Direction = direction;
        }

        public Type ArgumentType { get; private set; }

        public ArgumentDirection Direction { get; private set; }

        /// <summary>
        /// Evaluated where the activity stands, each time it runs; null gives the type's default.
        /// </summary>
        public ActivityWithResult Expression { get; set; }

        public object Get(ActivityContext context)
        {
            return context.Location(this).Value;
        }

        public void Set(ActivityContext context, object value)
        {
            context.Location(this).Value = value;
        }
    }

    public sealed class InArgument<T> : Argument
    {
        public InArgument()
            : base(typeof(T), ArgumentDirection.In)
        {
        }

        public InArgument(T constValue)
            : this()
        {
            Expression = new Literal<T>(constValue);
        }

        public new T Get(ActivityContext context)
        {
            return (T)base.Get(context);
        }

        public static implicit operator InArgument<T>(T constValue)
        {
            return new InArgument<T>(constValue);
        }
    }

    public sealed class OutArgument<T> : Argument
    {
        public OutArgument()
            : base(typeof(T), ArgumentDirection.Out)
        {
        }

        public void Set(ActivityContext context, T value)
        {
            base.Set(context, value);
        }
    }

    public abstract class Variable
    {
        internal Variable(Type type)
        {
            Type = type;
        }

        public string Name { get; set; }

        internal Type Type { get; private set; }

        internal ActivityWithResult DefaultExpression { get; set; }
    }

    public sealed class Variable<T> : Variable
    {
        public Variable()
            : base(typeof(T))
        {
        }

        public Variable(string name, T defaultValue)
            : this()
        {
            Name = name;
            DefaultExpression = new Literal<T>(defaultValue);
        }
    }

    public class ActivityContext
    {
        internal ActivityContext(Scope scope)
        {
            Scope = scope;
        }

        internal Scope Scope { get; private set; }

        /// <summary>
        /// Scope.Find also searches the enclosing scopes, so here an activity can read or write an
        /// argument or variable that belongs to an activity around it. WF4 refuses such access as
        /// out of the running activity's scope.
        /// </summary>
        internal Location Location(object argumentOrVariable)
        {
            Location location = Scope.Find(argumentOrVariable);
            if (location == null)
                throw new InvalidOperationException("The argument or variable is not in scope of the running activity.");
            return location;
        }
    }

    public sealed class CodeActivityContext : ActivityContext
    {
        internal CodeActivityContext(Scope scope)
            : base(scope)
        {
        }
    }

    public sealed class NativeActivityContext : ActivityContext
    {
        internal NativeActivityContext(Scope scope)
            : base(scope)
        {
        }
    }
}
