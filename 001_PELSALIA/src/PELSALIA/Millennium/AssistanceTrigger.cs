/*
 * The base class for objects that show one assistance container the first time a condition is met.
 * Subclasses subscribe in AddListeners and call OpenContainerAndWaitForDeath when their condition
 * holds. After the dialog closes, the trigger saves a seen flag, destroys itself and sends
 * AssistanceClosedEvent. The spawner calls InstantiatePrefabIfNecessary on prefabs, so a trigger
 * whose flag is saved is never created again.
 */
using ElroRia.Millenium.Scripts.Utils;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public abstract class AssistanceTrigger : MonoBehaviour, IAssistanceTrigger
    {
        const string SAVE_KEY_PREFIX = "Assistance_";

        [SerializeField, NotNull]
        private AssistanceContainer _assistanceContainer;

        protected abstract void AddListeners();
        protected abstract void RemoveListeners();

        /// <summary>
        /// For example, a container named "Intro" gives "Assistance_Intro".
        /// </summary>
        internal string SaveKey => SAVE_KEY_PREFIX + _assistanceContainer.Name;

        public IAssistanceTrigger InstantiatePrefabIfNecessary(Transform parent)
        {
            var accountSaveSystem = Systems.Get<AccountSaveSystem>();
            if (accountSaveSystem)
            {
                // Reads the flag that SaveAndDestroy stores, starting from false. True means the
                // assistance was already shown.
                bool isLoaded = false;
                accountSaveSystem.Load(SaveKey, ref isLoaded);
                if (!isLoaded)
                {
                    var instantiatedTrigger = Instantiate(this, parent);
                    return instantiatedTrigger;
                }
            }

            // Returns null when the trigger was already seen or no account save system exists.
            return null;
        }

        public IAssistanceContainer GetContainer()
        {
            return _assistanceContainer;
        }

        public void Destroy()
        {
            RemoveListeners();
            Destroy(gameObject);
        }

        protected void OpenContainerAndWaitForDeath()
        {
            // Listeners are removed first so the trigger cannot fire again while its dialog is
            // open.
            RemoveListeners();
            _assistanceContainer.ShowAssistance(SaveAndDestroy);
        }

        protected void SaveAndDestroy(AssistanceClosedReason closedReason)
        {
            // The callback can arrive after the trigger was destroyed, for example by the spawner
            // clearing triggers. A destroyed Unity object compares equal to null.
            if (this == null)
            {
                return;
            }

            var accountSaveSystem = Systems.Get<AccountSaveSystem>();
            // This builds the same key as SaveKey.
            accountSaveSystem.Save(SAVE_KEY_PREFIX + _assistanceContainer.Name, true);

            Destroy();
            EventsManager.SendEvent(new AssistanceClosedEvent().Set(closedReason));
        }

        void Awake()
        {
            AddListeners();
        }

        void OnDestroy()
        {
            RemoveListeners();
        }
    }
}
