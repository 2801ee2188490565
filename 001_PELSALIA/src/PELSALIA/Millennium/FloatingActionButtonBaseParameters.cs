using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class FloatingActionButtonBaseParameters : FloatingActionWidgetParameters
    {
        public LocalizationKey LocId;
        public string LocalizedText;

        /// <summary>
        /// This action is only available during runtime.
        /// </summary>
        public Action Action { get; set; }
    }
}
