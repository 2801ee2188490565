/*
 * Serializable parameter and slot-content types for a button widget. Clone builds a new parameters
 * object and assigns only LocId, LocalizedText and Action into it. The slot content exposes its
 * parameters through the base-typed Params property.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared {
    [System.Serializable]
    public class MtfButtonParameters : ButtonWidgetBaseParameters {
        public MtfButtonParameters Clone() {
            var cloned = new MtfButtonParameters {
                LocId = LocId,
                LocalizedText = LocalizedText,
                Action = Action
            };
            return cloned;
        }
    }

    [System.Serializable]
    public class MtfButtonSlotContent : ButtonSlotContentBase {
        public MtfButtonParameters Parameters = new MtfButtonParameters();

        public override ButtonWidgetBaseParameters Params {
            get { return Parameters; }
            // The as cast stores null, rather than throwing, when the assigned value is not an
            // MtfButtonParameters.
            set { Parameters = value as MtfButtonParameters; }
        }
    }
}
