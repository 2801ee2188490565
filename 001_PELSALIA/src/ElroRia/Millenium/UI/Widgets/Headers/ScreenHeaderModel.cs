using 	ElroRia.Millennium.Stats.Resources;
using System;

namespace ElroRia.Millenium.UI.Widgets.Headers
{
    /// <summary>
    /// Screen header base model
    /// </summary>
    public class ScreenHeaderModel : IScreenHeaderModel
    {
        /// <summary>
        /// Action called when the back button is clicked
        /// </summary>
        public Action ScreenBackButtonAction { get; private set; }
        /// <summary>
        /// The screen title displayed below the back button
        /// </summary>
        public string Title { get; private set; }
        /// <summary>
        /// Action called when the hard currency button is clicked
        /// </summary>
        public Action HardCurrencyButtonAction { get; private set; }
        /// <summary>
        /// Hard currency resource model
        /// </summary>
        public ResourceModel HardCurrency { get; private set; }

        /// <summary>
        /// Constructor for the screen header data
        /// </summary>
        /// <param name="screenBackButtonAction">Action to execut upon screen back button click</param>
        /// <param name="title">Title text to display centered below screen title</param>
        /// <param name="hardCurrency">Hard currency resource</param>
        public ScreenHeaderModel(Action screenBackButtonAction, string title, ResourceModel hardCurrency)
        {
            ScreenBackButtonAction = screenBackButtonAction;
            Title = title;
            // The hard currency action is always the static logging handler; there is no
            // constructor argument for it.
            HardCurrencyButtonAction = OnHardCurrencyDisplayClicked;
            HardCurrency = hardCurrency;
        }

        /// <summary>
        /// onHardCurrencyClick action used for tracking
        /// </summary>
        static void OnHardCurrencyDisplayClicked()
        {
            UnityEngine.Debug.Log("OnHardCurrencyDisplayClicked");
        }
    }
}
