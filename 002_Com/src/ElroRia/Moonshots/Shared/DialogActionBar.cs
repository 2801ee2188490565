/*
 * Builds a dialog's button row from DialogActionBarParameters. During data initialization it picks
 * which of the background image and the three buttons to spawn into their serialized slots, then
 * passes the spawn steps to Promise.Sequence. A button is included only when its parameters exist,
 * have a style, are marked visible and carry some text. The three public properties reach the
 * spawned button widgets through their slots.
 */
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class DialogActionBar : Widget<DialogActionBarParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected SlotContent Background;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Affirmative;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Secondary;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Negative;

        protected override IPromise InitializeData()
        {
            // Spawning is wrapped in lambdas, so nothing is spawned while the list is built.
            // Entries are added in the order background, affirmative, secondary, negative. If
            // nothing qualifies, the list stays empty.
            List<Func<IPromise>> promiseFactories = new List<Func<IPromise>>();

            // The background depends only on its sprite being set, through UnityEngine.Object's
            // bool conversion.
            if (Model.Background.Sprite)
                promiseFactories.Add(() => SpawnContentInLayout(Background, Model.Background));
            if (ShouldBeVisible(Model.Affirmative))
                promiseFactories.Add(() => SpawnContentInLayout(Affirmative, Model.Affirmative));
            if (ShouldBeVisible(Model.Secondary))
                promiseFactories.Add(() => SpawnContentInLayout(Secondary, Model.Secondary));
            if (ShouldBeVisible(Model.Negative))
                promiseFactories.Add(() => SpawnContentInLayout(Negative, Model.Negative));

            return Promise.Sequence(promiseFactories);
        }

        /// <summary>
        /// Example: Visible true and a style set, but LocId resolves to "" and LocalizedText is
        /// null, gives false. A non-empty result from either text source gives true.
        /// </summary>
        private bool ShouldBeVisible(DefaultButtonParameters parameters)
        {
            return
                parameters != null &&
                parameters.Style != null &&
                parameters.Visible &&
                !(string.IsNullOrEmpty(parameters.LocId.Text()) && string.IsNullOrEmpty(parameters.LocalizedText));
        }

        public DefaultButtonWidget AffirmativeButton => Affirmative.As<DefaultButtonWidget>();

        public DefaultButtonWidget SecondaryButton => Secondary.As<DefaultButtonWidget>();

        public DefaultButtonWidget NegativeButton => Negative.As<DefaultButtonWidget>();
    }
}
