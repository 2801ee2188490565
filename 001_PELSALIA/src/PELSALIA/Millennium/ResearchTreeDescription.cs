/*
 * Indexes one research tree's levels and characteristics by Id, so membership checks are
 * dictionary lookups.
 */
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Millenium.UnlockTree.Metadata;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
	public class ResearchTreeDescription
	{
		private Dictionary<int, ResearchCharacteristicWod> _characteristicsById = new Dictionary<int, ResearchCharacteristicWod>();
		private Dictionary<int, ResearchWod> _levelsById = new Dictionary<int, ResearchWod>();

		
		public ResearchTreeDescription(string researchTreeId, IList<ResearchWod> levels, IList<ResearchCharacteristicWod> characteristics)
		{
			ResearchTreeId = researchTreeId;

			for(int i=0; i< characteristics.Count; i++)
			{
				var t = characteristics[i];
				// Dictionary.Add throws on a repeated Id, so ids must be unique within each list.
				_characteristicsById.Add(t.Id, t);
			}
			
			for(int i=0; i< levels.Count; i++)
			{
				var t = levels[i];
				_levelsById.Add(t.Id, t);
			}
		}
		
		public string ResearchTreeId { get; private set; }

		/// <summary>
		/// Builds a new list on every call, so callers can change it without affecting the index.
		/// </summary>
		public List<ResearchCharacteristicWod> GetCharacteristics()
		{
			var characteristics = new List<ResearchCharacteristicWod>();
			foreach (var characteristic in _characteristicsById.Values)
			{
				characteristics.Add(characteristic);
			}
			return characteristics;
		}

		public bool IsLevelOrCharacteristicWodIdContained(int researchLevelOrCharacteristicWodId)
		{
			// An id found in either dictionary returns true, and the result does not say which
			// kind matched.
			return _characteristicsById.ContainsKey(researchLevelOrCharacteristicWodId) 
			       || _levelsById.ContainsKey(researchLevelOrCharacteristicWodId);
		}
	}
}
