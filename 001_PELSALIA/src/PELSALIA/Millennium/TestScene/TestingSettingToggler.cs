/*
 * Binds a UI Toggle to a boolean setting. Start shows the setting's current value on the toggle.
 * The three setters write the setting and save it to persistent storage right away.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium.TestScene
{
    [RequireComponent(typeof(Toggle))]
    public class TestingSettingToggler : MonoBehaviour
    {
        [SerializeField]
        private Setting _settingToLink;

        void Start()
        {
            // Only the toggle's display is set here. Its value flows back to the setting only
            // through the public setters.
            GetComponent<Toggle>().isOn = _settingToLink.GetValue();
        }

        public void SetSettingBooleanValue(bool value)
        {
            _settingToLink.SetValue(value);
            // Each change is persisted immediately rather than waiting for a later save.
            Systems.Get<SaveSystem>().SaveToPersistentLocation();
        }
        
        public void SetSettingTrue()
        {
            SetSettingBooleanValue(true);
        }

        public void SetSettingFalse()
        {
            SetSettingBooleanValue(false);
        }
    }
}
