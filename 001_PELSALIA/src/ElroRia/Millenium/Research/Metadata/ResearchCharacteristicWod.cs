/*
 * Serializable research characteristic that adds nothing to SkillTreeEntryWod.
 * ResearchTreeDescription indexes it by Id.
 */
using System;
using PELSALIA.Millennium;
using UnityEngine;
using ElroRia.Millenium.Consumables;
using ElroRia.Millenium.Consumables.Metadata;
using Object = UnityEngine.Object;

namespace ElroRia.Millenium.Research.Metadata
{
	[Serializable]
	public class ResearchCharacteristicWod : SkillTreeEntryWod
	{
	}
}
