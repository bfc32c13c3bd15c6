/*
 * Holds a URL and an expression path, and implements IItemList by returning the result of
 * ListTitles as expression-builder items.
 */
using System.Collections.Generic;
using BralaTro.ExpressionBuilder.Model;
using Microsoft.SharePoint.Client;

namespace BralaTro.SharePoint
{
    public partial class SharePointItems : IItemList
    {
        /// <summary>
        /// Both fields start empty and are overwritten by the constructor.
        /// </summary>
        private string _expressionPath = string.Empty;
        private string _url = string.Empty;

        public SharePointItems(string url ,string expressionPath)
        {
            _expressionPath = expressionPath;
            _url = url;
        }

        /// <summary>
        /// ListTitles runs on every read, so repeated reads query again.
        /// </summary>
        public List<BralaTro.ExpressionBuilder.Model.ListItem> Items
        {
            get 
            {
                return ListTitles();
            }
        }
    }
}
