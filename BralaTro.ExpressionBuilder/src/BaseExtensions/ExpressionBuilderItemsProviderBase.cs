/*
 * Abstract base for item providers: callers set MetaData, and every read of Items runs the
 * subclass's RunExtension on it again with no caching, so callers should keep the returned list
 * rather than reread the property.
 */
using System;
using System.Collections.Generic;
using BralaTro.ExpressionBuilder.Interfaces;
using BralaTro.ExpressionBuilder.Model;

namespace BralaTro.ExpressionBuilder.BaseExtensions
{
    public abstract class ExpressionBuilderItemsProviderBase : IExpressionExtension, IExpressionItemsProvider
    {
        protected abstract List<ListItem> RunExtension(IEnumerable<ListItem> metadata);
        public Action OnDataAvailable { get; set; }
        public IEnumerable<ListItem> MetaData { get; set; }
        public List<ListItem> Items
        {
            get
            {
                return RunExtension(MetaData);
            }
        }
    }
}
