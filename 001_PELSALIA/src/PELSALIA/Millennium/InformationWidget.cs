/*
 * Info panel widget made of a label, optional background and shadow images, and an optional
 * information button. The same three spawn helpers serve both first initialization and later data
 * changes. If a part already exists they only set its visibility; otherwise they spawn it only
 * when the model asks for it. OnDataChanged reruns them and updates the label, so changing the
 * flags on a live widget shows or hides parts without spawning them again.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class InformationWidget : Widget<InformationWidgetParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))] 
        protected ImageSlotContent Background;
        
        [SerializeField, SlotConstrain(typeof(ImageWidget))] 
        protected ImageSlotContent Shadow;
        
        [SerializeField, SlotConstrain(typeof(InformationButton))]
        protected InformationButtonSlotContent InformationButton;

        [SerializeField, SlotConstrain(typeof(LabelWidget))] 
        protected LabelSlotContent InfoText;

        protected override IPromise InitializeData()
        {
            // A null BackgroundColor keeps the slot's serialized color. Color is applied only
            // here, not in OnDataChanged.
            Background.Parameters.Color = Model.BackgroundColor != null? Model.BackgroundColor: Background.Parameters.Color;
            return Promise.All(SpawnContentInLayout(InfoText, Model.LabelParameters), SpawnBackground(), SpawnInfoButton(),SpawnShadow());
        }

        private IPromise SpawnShadow()
        {
            // Once spawned, the shadow is hidden rather than removed. When it is absent and not
            // wanted, nothing spawns and a resolved promise lets Promise.All complete.
            if(Shadow.contentInstance != null)
                Shadow.As<ImageWidget>().Visible = Model.ShowShadow;
            else
                return Model.ShowShadow ? SpawnContentInLayout(Shadow, Shadow.Parameters) : Promise.Resolved();

            return Promise.Resolved();
        }

        private IPromise SpawnBackground()
        {
            // Same rule as the shadow: an existing background only toggles visibility, and a
            // missing one spawns only if SpawnBackground is true.
            if(Background.contentInstance != null)
                Background.As<ImageWidget>().Visible = Model.SpawnBackground;
            else
                return Model.SpawnBackground ? SpawnContentInLayout(Background, Background.Parameters) : Promise.Resolved();
            return Promise.Resolved();
        }

        private IPromise SpawnInfoButton()
        {
            // An existing button also receives the new parameters, because toggling visibility
            // alone would leave it showing stale data.
            if (InformationButton.contentInstance != null)
            {
                InformationButton.As<InformationButton>().Visible =Model.SpawnInfoButton;
                InformationButton.As<InformationButton>().UpdateData(Model.InfoButtonParameters);
            }
            else
            {
                return Model.SpawnInfoButton
                    ? SpawnContentInLayout(InformationButton, Model.InfoButtonParameters)
                    : Promise.Resolved();
            }
            return Promise.Resolved();
        }
        
        public void SetLocalizedText(string text)
        {
            // Writes raw text straight to the label, bypassing Model.LabelParameters, which
            // OnDataChanged pushes to the label again.
            InfoText.As<LabelWidget>().SetTextRaw(text);
        }

        /// <summary>
        /// InfoText must already be spawned, because its instance is updated directly rather than
        /// spawned from the model.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            var spawnElementPromise = new List<IPromise>()
            {
                SpawnInfoButton(),
                SpawnBackground(),
                SpawnShadow(),
                base.OnDataChanged(),
                InfoText.As<LabelWidget>().UpdateData(Model.LabelParameters)
            };

            return Promise.All(spawnElementPromise);
        }
    }

    /// <summary>
    /// Serializable, so Unity can store these fields. By default the label and background spawn,
    /// while the shadow and info button do not.
    /// </summary>
    [System.Serializable]
    public class InformationWidgetParameters : WidgetParameters
    {
        public LabelParameters LabelParameters;
        public bool SpawnBackground = true;
        public ColorReference BackgroundColor;
        public bool ShowShadow = false;

        public bool SpawnInfoButton = false;
        /// <summary>
        /// Used both to spawn the info button and to update an existing one on data changes.
        /// </summary>
        public InformationButtonParameters InfoButtonParameters;
    }
}
