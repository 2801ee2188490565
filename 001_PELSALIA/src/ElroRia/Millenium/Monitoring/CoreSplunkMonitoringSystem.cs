using System;
using System.Collections;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;


namespace ElroRia.Millenium.Monitoring
{
    public abstract class CoreSplunkMonitoringSystem : MonoBehaviour, ISystem, ITrackSplunk, IValidateAssetCallbackReceiver
    {
        [SerializeField]
        private AssetReference _configToDownload;

        [SerializeField]
        private SplunkEventsConfig _currentConfig;

        public virtual void AwakeSystem()
        {
            Systems.Get<AssetBundlesSystem>().LoadAssetAsync<SplunkEventsConfig>(_configToDownload).Then((config) => _currentConfig = config);
        }

        public void PostAwakeSystem()
        {
        }

        public void Track(BaseSplunkEvent logEvent)
        {
            if (!_currentConfig.TrackingEnable)
            {
                return;
            }

            Populate(logEvent);

            if (!_currentConfig.IsEventEnabled(logEvent))
            {
                return;
            }

            if (!CheckEnvironment(logEvent))
            {
                return;
            }

            if (!logEvent.CheckTrackingCondition())
            {
                return;
            }

            if (Application.isEditor && !_currentConfig.TrackInEditor)
            {
                return;
            }

            Systems.Get<UpdatesSystem>().StartCoroutine(LogCoroutine(logEvent));
        }

        public abstract void Populate(BaseSplunkEvent logEvent);

        private bool CheckEnvironment(BaseSplunkEvent logEvent)
        {
            var currentEnv = Debug.isDebugBuild ? "Development" : "Live";
            var eventEnvFilter = (int)logEvent.EnvironmentFilter();
            var fromSetting = 1;

            switch (currentEnv)
            {
                case "Development":
                    fromSetting = 1;
                    break;
                case "QaTest":
                    fromSetting = 2;
                    break;
                case "PreClient":
                    fromSetting = 4;
                    break;
                case "Live":
                    fromSetting = 16;
                    break;
                default:
                    fromSetting = 1;
                    break;
            }

            return (eventEnvFilter & fromSetting) == fromSetting;
        }

        private IEnumerator LogCoroutine(BaseSplunkEvent logEvent)
        {
            var form = new WWWForm();

            var dict = logEvent.SerializedData;
            foreach (var key in dict.Keys)
            {
                var value = dict[key];
                if (value == null)
                {
                    form = null;
                    break;
                }

                form.AddField(key, value);
            }

            if (form == null)
            {
                yield break;
            }

            using (var www = new WWW(_currentConfig.SplunkUrl, form))
            {
                yield return www;

                if (!String.IsNullOrEmpty(www.error))
                {
#if UNITY_EDITOR
                    Debug.Log("WWW error: " + www.error + " event: " + logEvent.GetType());
#endif
                }
            }
        }

        public bool IsAssetValid()
        {
            if (_currentConfig == null)
            {
                Debug.LogError("_currentConfig can't be null", this);
                return false;
            }

            return true;
        }
    }
}
