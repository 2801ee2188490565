/*
 * Legend row that spawns every configured outline image and outline label, each from its own slot
 * parameters.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class ScheduledEventLegendEntry : Widget<WidgetParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        private List<ImageSlotContent> _outlineImages;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private List<LabelSlotContent> _outlineTexts;

        protected override IPromise InitializeData()
        {
            // Promise.All starts both list spawns together rather than one after another, and the
            // returned promise completes once both have finished.
            return Promise.All(
                SpawnContentInLayout(_outlineImages, (image) => image.Parameters),
                SpawnContentInLayout(_outlineTexts, (text) => text.Parameters)
            );
        }
    }
}
