/*
 * Replays a one-time reward grant: the reward definition is fetched by id, its reward items are
 * converted to protobuf quantities, and a granted event carrying them, the reward's trigger and an
 * extra parameter is sent before the instruction ends.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ShowOneTimeReward")]
    public class ShowOneTimeRewardTutorialInstruction : TutorialInstruction
    {
        [SerializeField] private WodIdAsset _oneTimeRewardId;
        [SerializeField] private int _additionalParameter;

        public override void Begin()
        {
            OneTimeRewardWod oneTimeReward = Systems.Get<OneTimeRewardSystem>().GetOneTimeRewardWod(_oneTimeRewardId.Id);

            // ConvertAll gives exactly one quantity per reward item, in the same order.
            var quantities = oneTimeReward.Rewards.ConvertAll(QuantityItemWod.ToProtobufQuantity);

            EventsManager.SendEvent(new ServerOneTimeRewardGrantedEvent()
                .Set(quantities, oneTimeReward.Trigger, _additionalParameter, null));

            End();
        }
    }
}
