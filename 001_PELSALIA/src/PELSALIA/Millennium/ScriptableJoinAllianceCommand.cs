/*
 * Builds a join command for an alliance id that can be set from text.
 */
namespace PELSALIA.Millennium {
    using ElroRia.Millenium.Alliance;
    using ElroRia.Millenium.Network.Commands;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Shared;

    public  class ScriptableJoinAllianceCommand : ScriptableCommand
    {
        public long AllianceId;

        public override IClientServerCommand GetCommand()
        {
            return new JoinAllianceCommand(this.AllianceId);
        }

        public void SetAllianceId(string allianceId)
        {
            // TryParse writes 0 to the field when the text is not a number, so bad input clears
            // the previous id.
            long.TryParse(allianceId, out this.AllianceId);
        }
    }
}
