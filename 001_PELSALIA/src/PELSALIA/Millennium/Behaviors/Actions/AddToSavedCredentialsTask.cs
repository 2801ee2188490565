/*
 * A Behavior Designer action that, in a single update, appends the account system's current player
 * id and default password to the shared saved-credentials value. It returns Success every time.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
    using BehaviorDesigner.Runtime.Tasks;
    using ElroRia.Moonshots.Shared;

    [TaskCategory("Windows batch")]
    [TaskDescription("Saves playerid into scriptable object")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}SaveSystem.png")]
    public class AddToSavedCredentialsTask : Action
    {
        public SharedSavedCredentials Credentials;

        public override TaskStatus OnUpdate()
        {
            var newPlayer = new SavedCredentials.Credential
            {
                PlayerId = Systems.Get<AccountSystem>().PlayerId,
                PlayerPassword = Systems.Get<AccountSystem>().GetDefaultPassword()
            };

            Credentials.Value.AddNewPlayer(newPlayer);

            return TaskStatus.Success;
        }
    }
}
