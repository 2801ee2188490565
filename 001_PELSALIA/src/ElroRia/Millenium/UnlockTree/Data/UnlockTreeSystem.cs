/*
 * Builds every unlock tree structure from serialized metadata when the system wakes: one hero
 * skill tree and five research trees, stored by tree type in TreeStructures. For each tree it
 * first indexes the connector line metadata by id, then walks the characteristics in order. Each
 * required connector line becomes a requirement line that is attached to its leaf and also
 * registered in the structure. The leaf is then added with its grid coordinates. Nothing else in
 * this class changes the structures after SetupData.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Commons.Metadata;
using ElroRia.Millenium.Research;
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Millenium.UnlockTree.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.UnlockTree.Data
{
    public class UnlockTreeSystem : MoonshotsMonoBehaviour, ISystem
    {
        [SerializeField, NotNull] private PELSALIA.Millennium.ResearchMetadata _researchMetadata;
        [SerializeField, NotNull] private PELSALIA.Millennium.HeroMetadata _heroMetadata;
        
        /// <summary>
        /// Keyed by tree type; adding a type twice throws, so SetupData can run only once per
        /// instance.
        /// </summary>
        public Dictionary<UnlockTreeStructureType, UnlockTreeStructure> TreeStructures = new Dictionary<UnlockTreeStructureType, UnlockTreeStructure>();
        
        public void AwakeSystem()
        {
            SetupData();
        }

        public void PostAwakeSystem()
        {
        }
        
        public void OnDestroy()
        {
        }
        
        /// <summary>
        /// Each tree type is added once here, which matches the single Add per type into
        /// TreeStructures.
        /// </summary>
        protected void SetupData()
        {
            CreateHeroSkillStructure();
            CreateResearchStructure(UnlockTreeStructureType.militarytreeresearch, _researchMetadata.ResearchMilitaryConnectorLines , _researchMetadata.ResearchMilitaryCharacteristics);
            CreateResearchStructure(UnlockTreeStructureType.prospectingtreeresearch, _researchMetadata.ResearchProspectConnectorLines, _researchMetadata.ResearchProspectCharacteristics);
            CreateResearchStructure(UnlockTreeStructureType.economytreeresearch, _researchMetadata.ResearchEconomyConnectorLines, _researchMetadata.ResearchEconomyCharacteristics);
            CreateResearchStructure(UnlockTreeStructureType.trapstreeresearch, _researchMetadata.ResearchTrapsConnectorLines, _researchMetadata.ResearchTrapsCharacteristics);
            CreateResearchStructure(UnlockTreeStructureType.craftingresearch, _researchMetadata.ResearchCraftingConnectorLines, _researchMetadata.ResearchCraftingCharacteristics);
        }

        /// <summary>
        /// Follows the same steps as CreateResearchStructure, but reads hero metadata, whose
        /// characteristics are a different type.
        /// </summary>
        protected void CreateHeroSkillStructure()
        {
            TreeStructures.Add(UnlockTreeStructureType.HERO_SKILL, new UnlockTreeStructure(UnlockTreeStructureType.HERO_SKILL));

            var linesWodById = ConvertToLineCoordinateDictionary(_heroMetadata.HeroSkillTreeConnectorLines);

            for (var i = 0; i < _heroMetadata.HeroSkillCharacteristics.Length; i++)
            {
                HeroSkillCharacteristicWod heroSkillCharacteristicWod = _heroMetadata.HeroSkillCharacteristics[i];

                List<UnlockTreeRequirementLine> lines = new List<UnlockTreeRequirementLine>();
                for (int j = 0; j < heroSkillCharacteristicWod.ElementsRequired.Count; j++)
                {
                    var lineRequirement = heroSkillCharacteristicWod.ElementsRequired[j];
                    // Throws KeyNotFoundException when a requirement names a connector line id
                    // that is absent from the hero line metadata.
                    UnlockTreeRequirementLine requirementLine = new UnlockTreeRequirementLine(heroSkillCharacteristicWod.Id, linesWodById[lineRequirement.ConnectorLineWodId]);
                    lines.Add(requirementLine);
                    // Lines are registered by connector line id, so two skills requiring the same
                    // line make AddLine throw.
                    TreeStructures[UnlockTreeStructureType.HERO_SKILL].AddLine(lineRequirement.ConnectorLineWodId, requirementLine);
                }

                // The leaf is added after its lines so that it receives the complete list; its id
                // is the characteristic id.
                TreeStructures[UnlockTreeStructureType.HERO_SKILL].AddLeaf(heroSkillCharacteristicWod.Id, new UnlockTreeCoordinate(heroSkillCharacteristicWod.XCoordinate,
                    heroSkillCharacteristicWod.YCoordinate), lines);
            }
        }

        protected void CreateResearchStructure(UnlockTreeStructureType treeType, UnlockTreeCoordinateSequenceWod[] lines, ResearchCharacteristicWod[] characteristics)
        {
            TreeStructures.Add(treeType, new UnlockTreeStructure(treeType));

            var linesWodById = ConvertToLineCoordinateDictionary(lines);

            for (var i = 0; i < characteristics.Length; i++)
            {
                ResearchCharacteristicWod researchCharacteristicWod = characteristics[i];

                // The capacity is set to the requirement count because the final size is known in
                // advance.
                List<UnlockTreeRequirementLine> linesList = new List<UnlockTreeRequirementLine>(researchCharacteristicWod.ElementsRequired.Count);
                for (int j = 0; j < researchCharacteristicWod.ElementsRequired.Count; j++)
                {
                    var lineRequirement = researchCharacteristicWod.ElementsRequired[j];
                    UnlockTreeRequirementLine requirementLine = new UnlockTreeRequirementLine(researchCharacteristicWod.Id, linesWodById[lineRequirement.ConnectorLineWodId]);
                    linesList.Add(requirementLine);
                    TreeStructures[treeType].AddLine(lineRequirement.ConnectorLineWodId, requirementLine);
                }

                TreeStructures[treeType].AddLeaf(researchCharacteristicWod.Id, new UnlockTreeCoordinate(researchCharacteristicWod.XCoordinate, researchCharacteristicWod.YCoordinate), linesList);
            }
        }

        /// <summary>
        /// Builds an id-to-sequence lookup for the requirement step; duplicate ids in the metadata
        /// throw.
        /// </summary>
        protected Dictionary<int, UnlockTreeCoordinateSequenceWod> ConvertToLineCoordinateDictionary(IList<UnlockTreeCoordinateSequenceWod> lines)
        {
            var result = new Dictionary<int, UnlockTreeCoordinateSequenceWod>(lines.Count);
            for (int i = 0; i < lines.Count; i++)
            {
                var line = lines[i];
                result.Add(line.Id, line);
            }

            return result;
        }
    }
}
