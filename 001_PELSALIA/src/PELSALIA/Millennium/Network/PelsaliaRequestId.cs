namespace PELSALIA.Millennium.Network
{
    /// <summary>
    /// Message ids of the unit and trap commands.
    /// Numbers the commands and notices go out under. Where a comment beside a command gives its
    /// number, that number is used; the others are free numbers (600 and up) that no other command uses.
    /// </summary>
    public static class PelsaliaRequestId
    {
        public const int TRAPS_CONSTRUCTION_TIME_SKIP = 657;
        public const int TRAPS_DESTROY = 658;
        public const int TRAP_CONSTRUCTION = 659;
        public const int UNIT_DESTROY = 660;
        public const int UNIT_REVIVAL = 661;
        public const int UNIT_REVIVAL_CANCEL = 662;
        public const int UNIT_REVIVAL_TIME_SKIP = 663;
        public const int UNIT_TRAINING = 664;
        public const int UNIT_TRAINING_CANCEL = 665;
        public const int UNIT_TRAINING_TIME_SKIP = 666;
    }
}
