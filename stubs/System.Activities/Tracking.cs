// Stand-in for System.Activities, the .NET Framework's WF4 engine, which no package registry
// serves: tracking. The executor reports each activity that closes to the participants added to a
// WorkflowApplication's extensions whose profile asks for it.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Activities.Tracking
{
    public abstract class TrackingParticipant
    {
        public virtual TrackingProfile TrackingProfile { get; set; }

        protected internal abstract void Track(TrackingRecord record, TimeSpan timeout);
    }

    public class TrackingProfile
    {
        public TrackingProfile()
        {
            Queries = new Collection<TrackingQuery>();
        }

        public Collection<TrackingQuery> Queries { get; private set; }
    }

    public abstract class TrackingQuery
    {
    }

    public sealed class ActivityStateQuery : TrackingQuery
    {
        public ActivityStateQuery()
        {
            ActivityName = "*";
            States = new Collection<string>();
            Arguments = new Collection<string>();
        }

        public string ActivityName { get; set; }

        public Collection<string> States { get; private set; }

        public Collection<string> Arguments { get; private set; }
    }

    public static class ActivityStates
    {
        public const string Closed = "Closed";
    }

    public abstract class TrackingRecord
    {
    }

    public sealed class ActivityInfo
    {
        internal ActivityInfo(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public sealed class ActivityStateRecord : TrackingRecord
    {
        internal ActivityStateRecord(ActivityInfo activity, IDictionary<string, object> arguments)
        {
            Activity = activity;
            Arguments = arguments;
        }

        public ActivityInfo Activity { get; private set; }

        public IDictionary<string, object> Arguments { get; private set; }
    }
}
