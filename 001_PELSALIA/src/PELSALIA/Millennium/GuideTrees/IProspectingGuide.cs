namespace PELSALIA.Millennium.GuideTrees
{
    /// <summary>
    /// interface for a guide data set
    /// </summary>
    public interface IProspectingGuide
    {
        /// <summary>
        /// Probe stock, node count and probing state used by the prospecting guide.
        /// </summary>
        int BasicProbePossessedWodId { get; set; }
        int PremiumProbePossessedWodId { get; set; }
        int CurrentNodeAmount { get; set; }
        bool HasProbedNode { get; set; }
    }
}
