// Stand-in for System.Activities, the .NET Framework's WF4 engine, which no package registry
// serves: the built-in statements. Sequence runs; the others are only named by the designer's
// toolbox and are bare.
using System.Collections.ObjectModel;
using System.Windows.Markup;

namespace System.Activities.Statements
{
    [ContentProperty("Activities")]
    public sealed class Sequence : Activity
    {
        public Sequence()
        {
            Activities = new Collection<Activity>();
            Variables = new Collection<Variable>();
        }

        public Collection<Activity> Activities { get; private set; }

        public Collection<Variable> Variables { get; private set; }

        internal override void InternalExecute(Scope scope, Executor executor)
        {
            foreach (Variable variable in Variables)
                executor.Declare(variable, scope);
            foreach (Activity activity in Activities)
                executor.Execute(activity, scope, null);
        }
    }

    public sealed class If : Activity
    {
    }

    public sealed class Assign : Activity
    {
    }

    public sealed class While : Activity
    {
    }

    public sealed class DoWhile : Activity
    {
    }

    public sealed class Flowchart : Activity
    {
    }

    public sealed class FlowDecision
    {
    }

    public sealed class FlowSwitch<T>
    {
    }
}
