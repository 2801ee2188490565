/*
 * Shared behavior tree variable for a SavedCredentials asset. The implicit conversion wraps an
 * asset in a new instance.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
    using BehaviorDesigner.Runtime;

    [System.Serializable]
    public class SharedSavedCredentials : SharedVariable<SavedCredentials>
    {
        public static implicit operator SharedSavedCredentials(SavedCredentials value)
        {
            return new SharedSavedCredentials { mValue = value };
        }
    }
}
