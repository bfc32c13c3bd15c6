/*
 * Event data carrying the committed value as a plain object, so a converter result of any type can
 * be passed along.
 */
using System;

namespace BralaTro.ExpressionBuilder.Model
{
    // ReSharper disable once UnusedMember.Global
    public class ExpressionManagerEventArgs : EventArgs
    {
        public object CommitText { get; set; }
        public ExpressionManagerEventArgs(object commitText)
        {
            CommitText = commitText;
        }
    }
}
