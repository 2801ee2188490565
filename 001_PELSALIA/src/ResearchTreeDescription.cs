/*
 * Indexes one research tree's characteristics and levels by id. Callers can then list the tree's
 * characteristics or test whether an id belongs to the tree.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Millenium.UnlockTree.Data;

public class ResearchTreeDescription
{
	private Dictionary<int, ResearchCharacteristicWod> CharacteristicsById = new Dictionary<int, ResearchCharacteristicWod>();

	private Dictionary<int, ResearchLevelsWod> LevelsById = new Dictionary<int, ResearchLevelsWod>();

	public string ResearchTreeId { get; private set; }

	/// <summary>
	/// Both loops use Add, so a duplicate id in either list throws ArgumentException.
	/// </summary>
	public ResearchTreeDescription(string researchTreeId, List<ResearchLevelsWod> levels, List<ResearchCharacteristicWod> characteristics, Dictionary<int, UnlockTreeRequirementLine> lines)
	{
		ResearchTreeId = researchTreeId;
		for (int i = 0; i < characteristics.Count; i++)
		{
			CharacteristicsById.Add(characteristics[i].Id, characteristics[i]);
		}
		for (int j = 0; j < levels.Count; j++)
		{
			LevelsById.Add(levels[j].Id, levels[j]);
		}
	}

	/// <summary>
	/// Returns a new list on each call, so callers can change it without affecting the tree. The
	/// order follows dictionary enumeration.
	/// </summary>
	public List<ResearchCharacteristicWod> GetCharacteristics()
	{
		List<ResearchCharacteristicWod> returnList = new List<ResearchCharacteristicWod>();
		foreach (ResearchCharacteristicWod characteristicWod in CharacteristicsById.Values)
		{
			returnList.Add(characteristicWod);
		}
		return returnList;
	}

	/// <summary>
	/// An id matches if it is a characteristic id or a level id of this tree.
	/// </summary>
	public bool WodIdExists(int wodId)
	{
		return CharacteristicsById.ContainsKey(wodId) || LevelsById.ContainsKey(wodId);
	}
}
