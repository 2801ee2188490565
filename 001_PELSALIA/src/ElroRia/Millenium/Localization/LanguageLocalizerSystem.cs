/*
 * Maps language entries from the downloaded game config to localized display names.
 * PostAwakeSystem registers a callback with the balancing system. When the config arrives, it is
 * kept in GameConfig, indexed by language code, and its language ids are collected in order.
 * Lookups by ISO code use that index and lookups by id use GameConfig, so every lookup depends on
 * that callback having run first.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Scripts.Alliance.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Localization {
	public class LanguageLocalizerSystem : MonoBehaviour, ISystem {

		[SerializeField, NotNull] private WodIdAsset _defaultLanguageConstant = null;
		[SerializeField, NotNull] private StatsMetadata _statsMetadata = null;
		
		private List<int> _languageWodIds = new List<int>();
		private Dictionary<string, LanguageWod> _languageWodIdByLanguageCode = new Dictionary<string, LanguageWod>();
		
		public GameConfig GameConfig {
			get; private set;
		}

		public void AwakeSystem() {
		}

		public void PostAwakeSystem() {
			Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(OnConfigDownloaded);
		}
		
		private void OnConfigDownloaded(GameConfigScriptable config) {
			GameConfig = config.GameConfig;
			
			for (int i = 0; i < GameConfig.Languages.Length; ++i) {
				// Indexer assignment, so a repeated language code keeps the later entry, while its
				// id is still appended to the list.
				_languageWodIdByLanguageCode[GameConfig.Languages[i].LanguageCode] = GameConfig.Languages[i];
				_languageWodIds.Add(GameConfig.Languages[i].Id);
			}
		}

		public string GetLocalizedLanguageName(string languageIso) {
			LanguageWod languageWod;
			if (_languageWodIdByLanguageCode.TryGetValue(languageIso, out languageWod)) {
				return GetLocalizedLanguageName(languageWod.Id);
			}
			return null;
		}

		public string GetLocalizedLanguageName(int languageWodId) {
			LanguageWod languageWod = GameConfig.GetItem(GameConfig.Languages, languageWodId);
			if (languageWod != null) {
				return Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.Name.Format(languageWod.Name));
			}
			return null;
		}
		
		public LanguageWod GetLanguageWod(string languageIso) {
			LanguageWod languageWod;
			_languageWodIdByLanguageCode.TryGetValue(languageIso, out languageWod);
			return languageWod;
		}

		public List<int> GetLanguageWodIds() {
			// Returns the internal list itself, so any change a caller makes to it alters this
			// system's state.
			return _languageWodIds;
		}

		public string GetLocalizedDefaultLanguage() {
			var languageWod = _statsMetadata.GetGameConstantValueStat(_defaultLanguageConstant.Id);
			// A missing constant stat falls back to id 0. GetDefaultLanguageWodId does no stat
			// lookup and returns the constant asset's own Id instead.
			int id = languageWod != null ? languageWod.Id : 0;
			return GetLocalizedLanguageName(id);
		}

		public int GetDefaultLanguageWodId() {
			return _defaultLanguageConstant.Id;
		}
	}
}
