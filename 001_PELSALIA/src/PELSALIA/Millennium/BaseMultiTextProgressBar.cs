/*
 * Renders a progress bar with a colored background and fill, plus one label slot for each entry in
 * the model's Texts list. On each initialization or data change the label slots are matched to the
 * model. Surplus slots are disposed from the end, existing ones are updated in place, and missing
 * ones are spawned from the Default slot template, with callers waiting on the spawn promises.
 * SetText and SetValue write into the model as well as the widgets, so a later update keeps their
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
using ElroRia.Moonshots.Shared;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class BaseMultiTextProgressBar<T> : Widget<T> where T : MultiTextProgressBarParameters, new()
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected List<LabelSlotContent> Texts;
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Default;
        [SerializeField]
        protected ImageMoonshots Background;
        [SerializeField]
        protected ImageMoonshots Fill;

        /// <summary>
        /// Spawn promises from the latest update; the list is rebuilt on each pass and holds only
        /// labels newly spawned in it.
        /// </summary>
        private List<IPromise> _promises;
        
        protected override IPromise InitializeData()
        {
            UpdateParameters();

            return Promise.All(_promises);
        }

        protected virtual void UpdateParameters()
        {
            if (Model == null)
            {
                return;
            }

            if (Model.BackgroundColor != null)
            {
                Background.ColorReference = Model.BackgroundColor;
            }

            if (Model.FillColor != null)
            {
                Fill.ColorReference = Model.FillColor;
            }

            // Trims from the end: with three slots and one model text, slots 2 and 1 are disposed,
            // leaving slot 0.
            while (Texts.Count > Model.Texts.Count)
            {
                Texts.Last().Dispose();
                Texts.RemoveAt(Texts.Count - 1);
            }

            UpdateMissingTextStyles();

            _promises = new List<IPromise>();

            for (var i = 0; i < Model.Texts.Count; i++)
            {
                if (Texts.Count > i)
                {
                    Texts[i].As<LabelWidget>().UpdateData(Model.Texts[i]);
                    continue;
                }

                // New slots copy the Default content and slot id but take this entry's parameters.
                var text = new LabelSlotContent
                {
                    Content = Default.Content,
                    SlotId = Default.SlotId,
                    Parameters = Model.Texts[i]
                };
                _promises.Add(SpawnContentInLayout(text, text.Parameters));

                Texts.Add(text);
            }

            Fill.fillAmount = Model.Value;
        }

        protected virtual void UpdateMissingTextStyles()
        {
            if (Model == null)
            {
                return;
            }

            for (var i = 0; i < Model.Texts.Count; i++)
            {
                if (Model.Texts[i].TextStyle == null)
                {
                    // Writes into the model, so the default style also persists in the caller's
                    // parameters.
                    Model.Texts[i].TextStyle = Default.Parameters.TextStyle;
                }
            }
        }

        public override void Dispose()
        {
            for (var i = 0; i < Texts.Count; i++)
            {
                Texts[i].Dispose();
            }
            
            Texts.Clear();

            base.Dispose();
        }

        protected override IPromise OnDataChanged()
        {
            UpdateParameters();
            
            return Promise.All(_promises);
        }

        public virtual void SetText(int index, string text)
        {
            Model.Texts[index].Text = text;
            
            Texts[index].As<LabelWidget>().SetText(text);
        }

        public virtual void SetValue(float value)
        {
            Model.Value = value;
            Fill.fillAmount = value;
        }
    }
}
