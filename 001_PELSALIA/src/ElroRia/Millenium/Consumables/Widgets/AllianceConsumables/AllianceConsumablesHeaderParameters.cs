/*
 * Consumables screen parameters that also carry information widget parameters. Set stores them and
 * returns this instance for chaining.
 */
using PELSALIA.Millennium;

namespace ElroRia.Millenium.Consumables.Widgets.AllianceConsumables {
	public class AllianceConsumablesHeaderParameters : ConsumablesScreenParamters {
		public InformationWidgetParameters InformationParameters;

		public AllianceConsumablesHeaderParameters Set(InformationWidgetParameters informationParameters) {
			InformationParameters = informationParameters;
			return this;
		}
	}
}
