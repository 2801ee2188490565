/*
 * Holds the built shape of an unlock tree: leaves placed at grid coordinates, the connector lines
 * each leaf requires, and a structure that indexes both by id. UnlockTreeRequirementLine copies
 * its coordinates out of the metadata sequence when it is built, into a list of its own.
 * UnlockTreeStructure grows Rows as leaves are added, so it covers the lowest leaf added so far.
 */
using System.Collections.Generic;
using ElroRia.Millenium.UnlockTree.Metadata;

namespace ElroRia.Millenium.UnlockTree.Data
{
    public class UnlockTreeLeaf
    {
        public UnlockTreeLeaf(int leafWod, UnlockTreeCoordinate coords, List<UnlockTreeRequirementLine> requirementLines)
        {
            LeafWodId = leafWod;
            Coordinate = coords;
            RequirementLines = requirementLines;
        }
        
        public int LeafWodId { get; private set; }
        public UnlockTreeCoordinate Coordinate { get; private set; }
        public List<UnlockTreeRequirementLine> RequirementLines { get; private set; }
    }

    public class UnlockTreeRequirementLine
    {
        /// <summary>
        /// unlockLeafId is the leaf that requires this line, and LineId is taken from the
        /// coordinate sequence.
        /// </summary>
        public UnlockTreeRequirementLine(int unlockLeafId, UnlockTreeCoordinateSequenceWod coordinateSequenceWod)
        {
            UnlockLeafId = unlockLeafId;
            LineId = coordinateSequenceWod.Id;

            LineCoordinateList = new List<UnlockTreeCoordinate>();
            for (int i = 0; i < coordinateSequenceWod.LineCoordinates.Count; i++)
            {
                UnlockTreeCoordinateWod coordinateWod = coordinateSequenceWod.LineCoordinates[i];
                LineCoordinateList.Add(new UnlockTreeCoordinate(coordinateWod.XCoordinate, coordinateWod.YCoordinate));
            }
        }

        public List<UnlockTreeCoordinate> LineCoordinateList { get; private set; }
        public int LineId { get; private set; }
        public int UnlockLeafId { get; private set; }
    }

    public class UnlockTreeStructure
    {
        public Dictionary<int, UnlockTreeLeaf> SkillLeaves;
        public Dictionary<int, UnlockTreeRequirementLine> TreeLines;
        /// <summary>
        /// Rows is one more than the largest leaf Y added so far, and stays 0 until the first leaf
        /// arrives.
        /// </summary>
        public int Rows;
        public UnlockTreeStructureType TreeType;

        public UnlockTreeStructure(UnlockTreeStructureType treeType)
        {
            SkillLeaves = new Dictionary<int, UnlockTreeLeaf>();
            TreeLines = new Dictionary<int, UnlockTreeRequirementLine>();
            TreeType = treeType;
        }

        public void AddLeaf(int leafId, UnlockTreeCoordinate leafCoords, List<UnlockTreeRequirementLine> requirementLines)
        {
            // Dictionary.Add throws on a duplicate leaf id.
            SkillLeaves.Add(leafId, new UnlockTreeLeaf(leafId, leafCoords, requirementLines));
            // Example: a leaf at Y = 4 raises Rows to 5 when Rows was lower.
            if (leafCoords.Y + 1 > Rows)
            {
                Rows = leafCoords.Y + 1;
            }
        }
        
        public void AddLine(int lineId, UnlockTreeRequirementLine line)
        {
            // Throws on a duplicate line id, so two leaves in one structure cannot register the
            // same connector line.
            TreeLines.Add(lineId, line);
        }
    }
}
