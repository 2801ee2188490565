using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared {
	/// <summary>
	/// Widget parameter that contains one string. <br />
	/// Preset slot content that can be attach to a widget paremeter.
	/// </summary>
	[Serializable()]
	public class StringParameters : WidgetParameters {
        public string Text = string.Empty;
        public LocalizationKey LocKey;

		public StringParameters(string text) {
			Text = text;
		}

        public StringParameters() { }

        /// <summary>
        /// Stores the resolved text together with its key, so both stay available.
        /// </summary>
        public StringParameters Set(LocalizationKey key) {
            Text = key.Text();
            LocKey = key;
            return this;
        }
	}

	/// <summary>
	/// SlotContent used when requiring parameters of type StringParameters.
	/// </summary>
	[Serializable()]
	public class StringSlotContent : SlotContent {
		public StringParameters Parameters;
	}
}
