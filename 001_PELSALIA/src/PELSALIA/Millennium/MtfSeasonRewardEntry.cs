/*
 * A list row showing one text label, one button and up to four reward images, all taken from its
 * MtfSeasonRewardEntryParameters model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class MtfSeasonRewardEntry : ListEntry<MtfSeasonRewardEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Text;

        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Button;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent RewardA;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent RewardB;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent RewardC;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent RewardD;

        protected override IPromise InitializeData()
        {
            // The fixed order maps IconIds index 0 to RewardA through index 3 to RewardD.
            var images = new ImageSlotContent[]{ RewardA, RewardB, RewardC, RewardD};
            Text.Parameters.Text = Model.Text;
            Button.Parameters.Action = Model.Action;
            var allPromises = new List<IPromise> ();
            // The base initialization goes into the same Promise.All, so the entry resolves only
            // after it and every spawned slot finish.
            allPromises.Add (base.InitializeData ());
            allPromises.Add(SpawnContentInLayout (Text, Text.Parameters));
            allPromises.Add (SpawnContentInLayout (Button, Button.Parameters));
            // At most four icons are used. With two IconIds, only RewardA and RewardB are spawned,
            // and C and D are never spawned; icons past the fourth are ignored.
            for (int i = 0; i < 4 && i < Model.IconIds.Count; i++)
            {
                images[i].Parameters.SpriteId = Model.IconIds[i];
                allPromises.Add (SpawnContentInLayout(images[i], images[i].Parameters));
            }
            return Promise.All (allPromises);
        }
    }
}
