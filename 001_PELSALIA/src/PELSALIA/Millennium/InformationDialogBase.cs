/*
 * Generic base for information dialogs, plus their parameters. The parameters add an optional size
 * config and a list of table entry parameters to the labelled dialog parameters.
 */
using ElroRia.Moonshots.Shared;
using System;

namespace PELSALIA.Millennium
{
    public class InformationDialogBase<T> : DialogWithDynamicLabelBase<T>
        where T : InformationDialogParameters, new()
    {
    }

    public class InformationDialogParameters : DialogWithDynamicLabelParameters
    {
        public InformationDialogParameters(DialogSizeConfig dialogSizeConfig, string labelText, string titleText, Action affirmative, Action negative = null, Action secondary = null)
            : base(labelText, titleText, affirmative, negative, secondary)
        {
            DialogSizeConfig = dialogSizeConfig;
        }
        
        /// <summary>
        /// Needed so that InformationDialogParameters itself meets the new() constraint; it leaves
        /// the size and the table null.
        /// </summary>
        public InformationDialogParameters()
        {}

        public System.Collections.Generic.List<object> TableParameters;

        public DialogSizeConfig DialogSizeConfig;
    }
}
