/*
 * Screen that spawns one label from its serialized Text slot together with the base data, and
 * closes itself on any key press while it runs.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class EmptyScreen : ScreenWidget<ScreenParameters>
    {
        #region fields

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Text = null;

        #endregion fields

        protected override IPromise InitializeData()
        {
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Text, Text.Parameters)
                );
        }

        private void Update()
        {
            // Input.anyKeyDown is true only in the frame a key or mouse button goes down, so one
            // press leads to one Close call.
            if (Input.anyKeyDown)
            {
                Debug.Log("EmptyScreen > Close");
                Close();
            }
        }
    }
}
