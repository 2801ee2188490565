/*
 * Handles a one-time reward granted by the server. When the notice carries rewards, it raises an
 * event with the reward id, the rewards, the trigger and the extra numbers, and then sends a
 * command to fetch the player's inventory again. A notice whose rewards are null is ignored
 * entirely.
 */
using Com.Elroria.Millennium.Protobuf.Quests;
using Com.Elroria.Millennium.Protobuf.Reward;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Commands
{
    public class OneTimeRewardServerNotice : ServerNotice<OneTimeReward>
    {
        public OneTimeRewardServerNotice() : base(172)
        {
        }
        
        public override void ProcessNotice(OneTimeReward response)
        {
            if(response.Rewards != null)
            {
                ServerOneTimeRewardGrantedEvent ev = new ServerOneTimeRewardGrantedEvent().SetOneTimeRewardId(response.OneTimeRewardId);
                ev.Set(response.Rewards, response.Trigger, response.AdditionalNumber, response.AdditionalNumbers);
                
                EventsManager.SendEvent(ev);
                
                Systems.Get<ISendCommand>().SendCommand(new UpdatePlayerInventoryCommand());  
            }
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
