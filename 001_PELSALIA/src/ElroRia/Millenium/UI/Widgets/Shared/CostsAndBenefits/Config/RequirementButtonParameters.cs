/*
 * Maps each requirement button type to default button parameters in a serialized dictionary asset,
 * through a serializable key-value pair type the dictionary stores.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;
using System;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Config
{
    [Serializable]
    public class RequirementButtonParametersKeyValuePair : SerializedKeyValuePair<RequirementButtonType, DefaultButtonParameters> { }

    [Serializable]
    public class RequirementButtonParameters : SerializedDictionaryScriptableObject<RequirementButtonParametersKeyValuePair, RequirementButtonType, DefaultButtonParameters> { }
}
