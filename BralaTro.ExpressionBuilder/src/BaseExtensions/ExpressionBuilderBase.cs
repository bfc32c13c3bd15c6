/*
 * Abstract base for builder extensions that holds the items provider, type converter, target
 * ItemsControl and result list a builder works with. It raises PropertyChanged for each of them so
 * bound UI can refresh. Every setter raises the event unconditionally, even when the new value
 * equals the old one. Run is the public entry point and hands the metadata to the subclass's
 * RunExtension, where the builder's own work is done. OnUpdated is a callback slot kept for
 * callers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using BralaTro.ExpressionBuilder.Interfaces;
using BralaTro.ExpressionBuilder.Model;

namespace BralaTro.ExpressionBuilder.BaseExtensions
{
    public abstract class ExpressionBuilderBase : IExpressionExtension, IExpressionBuilder, INotifyPropertyChanged
    {
        #region Declarations
        private IExpressionItemsProvider _itemsProvider;
        private IExpressionTypeConverter _expressionTypeConverter;
        private List<ListItem> _results;// List of ListItem value pairs containing a name (normally Namespace) and a value, usually the result from the typeconverter
        private int _resultsCount;
        #endregion
        #region Properties

        public event PropertyChangedEventHandler PropertyChanged;
        public Action<object> OnUpdated { get; set; }

        private ItemsControl _itemsControl = null;

        public IExpressionItemsProvider ItemsProvider
        {
            get { return _itemsProvider; }
            set
            {
                _itemsProvider = value;

                NotifyPropertyChanged("ItemsProvider");
            }
        }
        public IExpressionTypeConverter Converter
        {
            get { return _expressionTypeConverter; }
            set
            {
                _expressionTypeConverter = value;
                NotifyPropertyChanged("Converter");
            }
        }

        public List<ListItem> Results  // List of actual selected values to be added
        {
            get { return _results; }
            set
            {
                _results = value;
                // Setting Results also refreshes ResultsCount from the new list, so the
                // ResultsCount notification is raised before the Results one; assigning a null
                // list throws from Count().
                ResultsCount = _results.Count();
                NotifyPropertyChanged("Results");
            }
        }
        public int ResultsCount
        {
            get { return _resultsCount; }
            set
            {
                _resultsCount = value;
                NotifyPropertyChanged("ResultsCount");
            }
        }

        private void NotifyPropertyChanged(String name)
        {
            // Copying the handler to a local keeps a subscriber that is removed between the null
            // check and the call from causing a null dereference.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        // methods
        protected abstract IEnumerable<ListItem> RunExtension(IEnumerable<ListItem> metadata);
        /// <summary>
        /// Entry point required by IExpressionBuilder; the subclass does the actual work in
        /// RunExtension.
        /// </summary>
        public void Run(IEnumerable<ListItem> metadata)
        {
            RunExtension(metadata);
        }

        public ItemsControl ItemsControl
        {
            get { return _itemsControl; }
            set
            {
                _itemsControl = value;
                NotifyPropertyChanged("ItemsControl");
            }
        }
        #endregion
    }
}
