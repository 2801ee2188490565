/*
 * Unity asset that wraps a GameConfig and exposes it through the balancing interfaces. Version,
 * GetItem and GetRequirementTypeById simply forward to the wrapped config. The static
 * DeserializeJson helpers read JSON into any type and collect error messages in a caller-supplied
 * list instead of stopping at the first error. The prepare and validate callbacks both always
 * return true.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Millenium.Balancing
{
    public sealed class GameConfigScriptable : BalancingData, IPrepareAssetCallbackReceiver, IValidateAssetCallbackReceiver, IRequirementBalanceData, IBalancingDataContainer
    {

        [SerializeField]
        [ContextMenuItem("LoadData", "LoadData")]
        [ContextMenuItem("LogData", "LogData")]
        public GameConfig GameConfig;

        [SerializeField]
        [EditorButton("OnPrepareAsset", null)]
        private string _onPrepareAssetButton;

        public const string DEFAULT_BALANCING_MASTERFILE_NAME = "Balancing_Masterfile";

        [SerializeField]
        private string _balancingGameConfigFileName = DEFAULT_BALANCING_MASTERFILE_NAME;

        public bool OnPrepareAsset()
        {
            return true;
        }

        public bool IsAssetValid()
        {
            return true;
        }

        public static T DeserializeJson<T>(string json, List<string> errors)
        {
            var objecType = typeof(T);

            return (T)DeserializeJson(json, objecType, errors);
        }

        /// <summary>
        /// Each error adds one entry to errors: message, original object, member, current object,
        /// then the original object as JSON, separated by newlines. Setting Handled lets
        /// deserialization go on, so a partly filled object can come back while errors is not
        /// empty. errors must not be null when an error occurs.
        /// </summary>
        public static object DeserializeJson(string json, Type objecType, List<string> errors)
        {
            var serializerSettings = new JsonSerializerSettings();
            serializerSettings.Error = (sender, args) =>
            {
                var original = JsonConvert.SerializeObject(args.ErrorContext.OriginalObject);
                errors.Add(string.Format("{0}\n{1}\n{2}\n{3}\n{4}", args.ErrorContext.Error.Message, args.ErrorContext.OriginalObject, args.ErrorContext.Member, args.CurrentObject, original));
                args.ErrorContext.Handled = true;
            };

            return JsonConvert.DeserializeObject(json, objecType, serializerSettings);
        }

        public override string Version
        {
            get { return GameConfig.Version; }
        }

        public override T GetItem<T>(IList<T> items, int id)
        {
            return GameConfig.GetItem(items, id);
        }

        /// <summary>
        /// The int id is widened to long for GameConfig's lookup; an unknown id throws there.
        /// </summary>
        public string GetRequirementTypeById(int requirementWodId)
        {
            return GameConfig.GetRequirementTypeById(requirementWodId);
        }
    }
}
