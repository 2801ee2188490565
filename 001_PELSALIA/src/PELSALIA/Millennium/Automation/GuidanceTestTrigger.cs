/*
 * Registers the "GuidanceRun" console command, which starts a single guide for a chosen quest
 * level outside the automated runner. Awake starts initialization, which waits for the balancing
 * system's config-downloaded callback. LoadAllQuests then maps each quest level's lowercased debug
 * name to its id, builds the command's parameter definitions with those names as autocomplete
 * options and resolves the promise, after which the command is registered. The static handler
 * looks up the quest in the last-awakened instance's map and sends a GuideQuestEvent with the
 * chosen guidance type.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing;
using ElroRia.Moonshots.Shared;
using Opencoding.CommandHandlerSystem;
using Opencoding.Console;
using UnityEngine;

namespace PELSALIA.Millennium.Automation
{
    public class GuidanceTestTrigger : MonoBehaviour
    {
        private const string PARAMETER_QUEST_NAME = "quest level";
        private const string PARAMETER_GUIDE_TYPE_NAME = "guide type";
        private const string PARAMETER_GUIDE_TYPE_STEP_BY_STEP = "StepByStep";
        private const string PARAMETER_GUIDE_TYPE_STEP_BY_STEP_INVARIANT = "stepbystep";
        private const string PARAMETER_GUIDE_TYPE_DIRECT = "Direct";
        private Promise _initializationPromise;
        /// <summary>
        /// Lets the static command handler reach the name map.
        /// </summary>
        private static GuidanceTestTrigger _instance;
        private ParamInfo[] _domainParameterDefinition;
        [SerializeField, NotNull] private QuestsMetadata _questsMetadata;
        
        private static readonly string[] PARAMETER_GUIDE_TYPE_SUGGESTIONS = new[]
        {
            PARAMETER_GUIDE_TYPE_DIRECT,
            PARAMETER_GUIDE_TYPE_STEP_BY_STEP
        };

        private MillenniumBalancingSystem _millenniumBalancingSystem;
        private readonly Dictionary<string, int> _questLevelDebugNameToWodId = new Dictionary<string, int>();

        private void Awake()
        {
            _instance = this;
            // Rejections are swallowed without logging, leaving the command unregistered.
            Initialize()
                .Then(RegisterCheatCommand, (ex) => { });
        }

        private void RegisterCheatCommand()
        {
            // Reads _domainParameterDefinition, so it has to run after LoadAllQuests has filled
            // it.
            CommandHandlers.RegisterCommandHandler<string[]>(StartAutomationOn, "GuidanceRun",
                "Triggers a single guidance on a given quest (not automated)", _domainParameterDefinition);
        }

        private static void StartAutomationOn(params object[] args)
        {
            // Both a quest name and a guide type must be given; with fewer than two arguments
            // nothing is sent.
            if ((args == null) || (args.Length <= 1))
            {
                return;
            }

            int questId;
            var debugNameInvariant = Convert.ToString(args[0]).ToLowerInvariant();
            // The name is lowercased to match the keys, so case does not matter; an unknown name
            // sends nothing.
            if (!_instance._questLevelDebugNameToWodId.TryGetValue(debugNameInvariant, out questId))
            {
                return;
            }

            GuideQuestEvent.GuidanceType guidanceType;
            // Only stepbystep in any casing selects StepByStep; every other value, Direct
            // included, falls back to Direct.
            switch (Convert.ToString(args[1]).ToLowerInvariant())
            {
                case PARAMETER_GUIDE_TYPE_STEP_BY_STEP_INVARIANT:
                    guidanceType = GuideQuestEvent.GuidanceType.StepByStep;
                    break;
                default:
                    guidanceType = GuideQuestEvent.GuidanceType.Direct;
                    break;
            }

            DebugConsole.IsVisible = false;
            EventsManager.SendEvent(new GuideQuestEvent().Set(questId, guidanceType));
        }

        private IPromise Initialize()
        {
            // Created once; later calls return the same promise and do not register the callback
            // again.
            if (_initializationPromise == null)
            {
                _millenniumBalancingSystem = Systems.Get<MillenniumBalancingSystem>();
                _initializationPromise = new Promise();
                _millenniumBalancingSystem.AddOnConfigDownloadedCallback(LoadAllQuests);
            }

            return _initializationPromise;
        }

        private void LoadAllQuests(GameConfigScriptable gameConfigScriptable)
        {
            // Clearing first lets a later config download rebuild the map without Add colliding
            // with old keys.
            _questLevelDebugNameToWodId.Clear();

            var quests = _questsMetadata.BaseQuestLevels;
            var optionsLength = quests.Length;
            var autoCompleteOptions = new string[optionsLength];
            for (var i = 0; i < quests.Length; i++)
            {
                var baseQuestLevelWod = quests[i];
                // Two quest levels whose debug names differ only by case make Add throw.
                _questLevelDebugNameToWodId.Add(baseQuestLevelWod.DebugName.ToLowerInvariant(), baseQuestLevelWod.Id);
                // Autocomplete shows the original casing; the handler lowercases the choice again
                // before lookup.
                autoCompleteOptions[i] = baseQuestLevelWod.DebugName;
            }

            _domainParameterDefinition = new[]
            {
                new ParamInfo
                {
                    Type = typeof(string),
                    IsOptional = true,
                    Name = PARAMETER_QUEST_NAME,
                    DefaultValue = autoCompleteOptions[0],
                    AutoCompleteOptions = autoCompleteOptions
                },
                new ParamInfo
                {
                    Type = typeof(string),
                    IsOptional = true,
                    Name = PARAMETER_GUIDE_TYPE_NAME,
                    DefaultValue = PARAMETER_GUIDE_TYPE_SUGGESTIONS[0],
                    AutoCompleteOptions = PARAMETER_GUIDE_TYPE_SUGGESTIONS
                }
            };
            // Resolving triggers RegisterCheatCommand, which is why the definitions are built
            // before this call.
            _initializationPromise.Resolve();
        }
    }
}
