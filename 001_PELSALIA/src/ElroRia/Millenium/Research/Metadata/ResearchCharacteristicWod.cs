using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Resources.Metadata;
using UnityEngine;
using ElroRia.Millenium.Consumables;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Millenium.Scripts.Consumables.DataStructures;
using ElroRia.Millenium.Scripts.UnlockTree.Balancing;
using Object = UnityEngine.Object;

namespace ElroRia.Millenium.Research.Metadata
{
	/// <summary>
	/// A serializable skill tree entry that stands for a research characteristic.
	/// </summary>
	[Serializable]
	public class ResearchCharacteristicWod : SkillTreeEntryWod
	{
	}
}
