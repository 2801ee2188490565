using System;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// <see cref="WidgetParameters"/> used to define the data of the <see cref="MarchEntryExpanding"/>.<br/>
    /// This component contains the information about which <see cref="March"/> the entry should display.
    /// </summary>
    [Serializable]
    public class MarchEntryExpandingParameters : MarchEntryParameters, IListEntryAccordionParameters
    {

        [SerializeField]
        private LocalizationKey _buttonLocalizationKey;

        /// <summary>
        /// The action that will be executed when the march actionButton is clicked.
        /// </summary>
        public Action<March> MarchButtonAction;
        
        public bool ShowAccordionContent { get; set; }

        public LocalizationKey ButtonLocalizationKey
        {
            get => _buttonLocalizationKey;
            set => _buttonLocalizationKey = value;
        }

        /// <summary>
        /// Shallow copy that also carries the accordion state, the button action and the
        /// localization key over to the clone.
        /// </summary>
        public override object Clone()
        {
            return new MarchEntryExpandingParameters
            {
                March                   = March,
                Action                  = Action,
                ShowAccordionContent    = ShowAccordionContent,
                MarchButtonAction       = MarchButtonAction,
                ButtonLocalizationKey   = ButtonLocalizationKey,
            };
        }
    }
}
