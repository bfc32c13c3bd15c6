/*
 * Hands the designer a new MyEditorInstance for each request. The sized and typed overloads ignore
 * their extra arguments, and every overload ignores the assemblies and imported namespaces.
 */
using System;
using System.Activities.Presentation.Hosting;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.View;
using System.Collections.Generic;
using System.Windows;

namespace BralaTro.Workflow.Designer
{
    /// <summary>
    /// The designer's expression editor service: every expression text box that gets focus asks
    /// it for an editor, and the newest one is instance.
    /// </summary>
    public class MyEditorService : IExpressionEditorService
    {
        public MyEditorInstance instance;

        public IExpressionEditorInstance CreateExpressionEditor(AssemblyContextControlItem assemblies, ImportedNamespaceContextItem importedNamespaces, List<ModelItem> variables, string text)
        {
            // Each call replaces the field, so an earlier editor is no longer tracked here and
            // CloseExpressionEditors cannot reach it.
            instance = new MyEditorInstance(variables, text);
            return instance;
        }

        public IExpressionEditorInstance CreateExpressionEditor(AssemblyContextControlItem assemblies, ImportedNamespaceContextItem importedNamespaces, List<ModelItem> variables, string text, Size initialSize)
        {
            return CreateExpressionEditor(assemblies, importedNamespaces, variables, text);
        }

        public IExpressionEditorInstance CreateExpressionEditor(AssemblyContextControlItem assemblies, ImportedNamespaceContextItem importedNamespaces, List<ModelItem> variables, string text, Type expressionType)
        {
            return CreateExpressionEditor(assemblies, importedNamespaces, variables, text);
        }

        public IExpressionEditorInstance CreateExpressionEditor(AssemblyContextControlItem assemblies, ImportedNamespaceContextItem importedNamespaces, List<ModelItem> variables, string text, Type expressionType, Size initialSize)
        {
            return CreateExpressionEditor(assemblies, importedNamespaces, variables, text);
        }

        public void CloseExpressionEditors()
        {
            // Closing raises that editor's Closing event; if no editor has been created yet,
            // nothing happens.
            if (instance != null)
                instance.Close();
        }

        /// <summary>
        /// Context updates are ignored, so editors never see assemblies or namespaces.
        /// </summary>
        public void UpdateContext(AssemblyContextControlItem assemblies, ImportedNamespaceContextItem importedNamespaces)
        {
        }
    }
}
