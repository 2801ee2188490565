/*
 * Shows a row of hero model buttons and highlights the selected one. Button i, frame i and
 * HeroReferences entry i are matched by index: with reference Ids [3, 5, 7], clicking button 1
 * selects model 5 and enables frame 1 only. A click on a different model reports it through
 * ModelSelectedAction, moves the highlight and plays the click sound. Clicking the current model
 * does nothing.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Hero;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Hero.UI.Widgets
{
    public class HeroModelSelect : Widget<HeroModelSelectParameters>
    {
        public List<Button> HeroModelButtons;
        public List<ImageMoonshots> HeroSelectedFrames;
        public AudioAsset clickSound;

        private int _currentHeroModel;

        public List<WodIdAsset> HeroReferences;

        protected override IPromise InitializeData()
        {
            // FindIndex returns -1 when no reference matches the current model, which leaves every
            // frame disabled.
            ActivateSelectedImage(HeroReferences.FindIndex(temp => temp.Id == Model.CurrentHeroModel));
            _currentHeroModel = Model.CurrentHeroModel;
            return Promise.Resolved();
        }


        protected override void AddListeners()
        {
            for (int i = 0; i < HeroModelButtons.Count; i++)
            {
                // Copies the loop index so each listener captures its own value instead of the
                // shared loop variable.
                int i1 = i;
                HeroModelButtons[i].onClick.AddListener(() =>
                {
                    ModelButtonClicked(HeroReferences[i1].Id);
                });
            }

            base.AddListeners();
        }

        protected void ModelButtonClicked(int model)
        {
            if (_currentHeroModel != model)
            {
                if (Model.ModelSelectedAction != null)
                {
                    Model.ModelSelectedAction(model);
                }

                ActivateSelectedImage(HeroReferences.FindIndex(temp => temp.Id == model));
                _currentHeroModel = model;
                Systems.Get<DynamicAudioSystem>().Play(clickSound);
            }
        }

        protected override void RemoveListeners()
        {
            for (int i = 0; i < HeroModelButtons.Count; i++)
                HeroModelButtons[i].onClick.RemoveAllListeners();

            base.RemoveListeners();
        }

        protected void ActivateSelectedImage(int id)
        {
            for (int i = 0; i < HeroSelectedFrames.Count; i++)
                HeroSelectedFrames[i].enabled = i == id;
        }
    }

    public class HeroModelSelectParameters : WidgetParameters
    {
        public Action<int> ModelSelectedAction;
        public int CurrentHeroModel;
    }
}
