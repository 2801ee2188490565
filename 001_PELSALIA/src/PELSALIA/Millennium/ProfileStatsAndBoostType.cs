namespace PELSALIA.Millennium
{
    /// <summary>
    /// Indicates what type of stat or boost needs to be displayed/handled
    /// </summary>
    [System.Serializable]
    public enum ProfileStatsAndBoostType
    {
        /// <summary>
        /// Player stat
        /// </summary>
        PlayerStat,
        
        /// <summary>
        /// Player boost
        /// </summary>
        PlayerBoost,
        
        /// <summary>
        /// Hero Boost
        /// </summary>
        HeroBoost,
        
        /// <summary>
        /// Alliance Stats 
        /// </summary>
        AllianceStat,
    }
}
