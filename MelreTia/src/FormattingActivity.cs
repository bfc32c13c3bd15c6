using System;
using System.Activities;
using BralaTroAddin;

namespace BralaTro.Activities.ViewPublishers
{
    /// <summary>
    /// Test activity, changes the color of the specified textbox on the specified form.
    /// </summary>
    public sealed class FormattingActivity : CodeActivity
    {

        #region Properties

        /// <summary>
        /// Gets or sets the argument for the access form name.
        /// </summary>
        /// <value>The form name.</value>
        public InArgument<string> ArgFormName { get; set; }

        /// <summary>
        /// Gets or sets the argument for the access textbox name.
        /// </summary>
        /// <value>The name of the text box.</value>
        public InArgument<string> ArgTextBoxName { get; set; }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>The color.</value>
        public InArgument<Int32> ArgColor { get; set; }

        #endregion

        #region Override Methods

        /// <summary>
        /// When implemented in a derived class, performs the execution of the activity.
        /// </summary>
        /// <param name="context">The execution context under which the activity executes.</param>
        protected override void Execute(CodeActivityContext context)
        {
            // ToString throws if either argument is null. The cast throws InvalidCastException
            // when the named control is not a text box.
            var textBox = (Microsoft.Office.Interop.Access.TextBox)
                ThisDatabase.AllForms[ArgFormName.Get(context).ToString()].Controls(ArgTextBoxName.Get(context).ToString());

            // RGB packs red + green*256 + blue*65536, so only the blue channel varies. For
            // example, ArgColor 128 gives 8388608, and values above 255 are treated as 255.
            textBox.BorderColor = Microsoft.VisualBasic.Information.RGB(0, 0, ArgColor.Get(context));
        }

        #endregion
 
    }
}
