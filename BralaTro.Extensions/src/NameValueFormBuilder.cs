/*
 * Three expression builders, each registered through ExpressionBuilderMetadata and overriding
 * RunExtension, which receives the metadata items. Two of them show a modal Windows Forms dialog
 * owned by the current process's main window and hand it the base class OnUpdated, so the dialog
 * can report its committed text. The third fills the MenuItem held in ItemsControl with one entry
 * per ItemsProvider item, and a click sends that entry's header through Converter to OnUpdated.
 * Each returns the metadata it was given unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using BralaTro.ExpressionBuilder.Model;
using BralaTro.ExpressionBuilder.BaseExtensions;
using System.Collections.ObjectModel;

namespace BralaTro.Extensions
{
    [ExpressionBuilderMetadata(Name = "NameValueFormBuilder", Description = "My Test Builder", ImagePath = "Images/TestBuilder.jpg")]
    public class NameValueFormBuilder : ExpressionBuilderBase
    {
        private Action<ObservableCollection<ListItem>> _onUpdated;

        protected override IEnumerable<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            SampleExpressionForm win = new SampleExpressionForm(metadata, this, OnUpdated);
            // ShowDialog blocks until the form closes, so any OnUpdated call made by the form's OK
            // button has happened before metadata is returned.
            win.ShowDialog(new MyWin32Window(Process.GetCurrentProcess().MainWindowHandle));
            
            return metadata;
        }

        private ObservableCollection<ListItem> _result = new ObservableCollection<ListItem>();
    }

    [ExpressionBuilderMetadata(Name = "SimpleBuilder", Description = "My Test Builder", ImagePath = "Images/TestBuilder.jpg")]
    public class SimpleBuilder : ExpressionBuilderBase
    {
        private Action<ObservableCollection<ListItem>> _onUpdated;

        protected override IEnumerable<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            var win = new SimpleExpressionForm(metadata, OnUpdated);
            win.ShowDialog(new MyWin32Window(Process.GetCurrentProcess().MainWindowHandle));

            return metadata;
        }

        private ObservableCollection<ListItem> _result = new ObservableCollection<ListItem>();
    }

    [ExpressionBuilderMetadata(Name = "MenuItemsBuilder", Description = "My Test Builder", ImagePath = "Images/TestBuilder.jpg")]
    public class MenuItemsBuilder : ExpressionBuilderBase
    {
        private Action<ObservableCollection<ListItem>> _onUpdated;
        private System.Windows.Controls.MenuItem _contextMenu = null;

        protected override IEnumerable<ListItem> RunExtension(IEnumerable<ListItem> metadata)
        {
            // The host's ItemsControl is cast to a MenuItem, and the builder's entries are added
            // as its submenu.
            _contextMenu = ItemsControl as System.Windows.Controls.MenuItem;
            if (ItemsProvider != null)
            {
                ItemsProvider.MetaData = metadata;
                foreach (ListItem item in ItemsProvider.Items)
                {
                    // Each provider item becomes an entry whose Name is item.Name and whose header
                    // is the text of item.Value.
                    _contextMenu.Items.Add(AddMenuItem(item.Name, item.Value.ToString()));
                }
            }
            // Opening the submenu shows the new entries at once.
            _contextMenu.IsSubmenuOpen = true;

            return metadata;
        }

        private System.Windows.Controls.MenuItem AddMenuItem(string name, string header)
        {
            System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem();
            menuItem.Name = name;
            menuItem.Header = header;
            menuItem.Click += new RoutedEventHandler(menuItem_Click);
            return menuItem;
        }

        void menuItem_Click(object sender, RoutedEventArgs e)
        {
            // The clicked entry's header text becomes both Name and Value of a single item; with
            // no Converter, OnUpdated receives null.
            string name = (sender as System.Windows.Controls.MenuItem).Header.ToString();
            object result = null;
            if (Converter != null)
            {
                result = Converter.CommitedText(new List<ListItem>() { new ListItem() { Name = name, Value = name } });
            }
            OnUpdated(result);
        }

        private ObservableCollection<ListItem> _result = new ObservableCollection<ListItem>();
    }
}
