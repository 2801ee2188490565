/*
 * Builds tracking events and sends each one as an HTTP form POST to a single server URL; the
 * upload runs as a coroutine on the given MonoBehaviour, so Send returns at once and the caller
 * never learns the outcome.
 */
using System.Collections;
using UnityEngine;

namespace Elroria.Core.Tracking
{
    /// <summary>
    /// Hands out tracking events and posts each tracked one, as a form, to the tracking server.
    /// </summary>
    public class TrackingService
    {
        private readonly string _serverUrl;

        private readonly MonoBehaviour _coroutiner;

        public TrackingService(string serverUrl, MonoBehaviour coroutiner)
        {
            _serverUrl = serverUrl;
            _coroutiner = coroutiner;
        }

        public T GetEvent<T>() where T : TrackingEvent, new()
        {
            // Only a fresh event with default field values; the caller fills it in and passes it
            // to Send.
            return new T();
        }

        public void Send(TrackingEvent trackingEvent)
        {
            var form = new WWWForm();
            foreach (var field in trackingEvent.Serialize())
            {
                form.AddField(field.Key, field.Value);
            }
            // The coroutine lives on _coroutiner, so if that object is disabled or destroyed,
            // posts still in flight stop with it.
            _coroutiner.StartCoroutine(Post(form));
        }

        private IEnumerator Post(WWWForm form)
        {
            using (var www = new WWW(_serverUrl, form))
            {
                yield return www;
                // A failed post is only logged and is not retried.
                if (!string.IsNullOrEmpty(www.error))
                {
                    Debug.LogWarning("Tracking post failed: " + www.error);
                }
            }
        }
    }
}
