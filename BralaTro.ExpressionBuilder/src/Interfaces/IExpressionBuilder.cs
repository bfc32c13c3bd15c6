using System;
using System.Collections.Generic;
using BralaTro.ExpressionBuilder.Model;
using System.Windows.Controls;

namespace BralaTro.ExpressionBuilder.Interfaces
{
    /// <summary>
    /// Contract that the editor drives: it supplies provider, converter and host control, calls
    /// Run, then reads Results.
    /// </summary>
    public interface IExpressionBuilder
    {
        // Common
        IExpressionItemsProvider ItemsProvider { get; set; }
        IExpressionTypeConverter Converter { get; set; }
        ItemsControl ItemsControl { get; set; }

        // List of result objects (target data with data converted to concatenated expression or other format for insertion into target activity)
        List<ListItem> Results { get; }
        int ResultsCount { get; }

        void Run(IEnumerable<ListItem> metadata);
        /// <summary>
        /// Invoked by implementations to push an updated value back to the host.
        /// </summary>
        Action<object> OnUpdated { get; set; }
    }
}
