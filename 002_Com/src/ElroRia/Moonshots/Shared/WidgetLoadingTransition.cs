using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// The cover shown over a screen's content while a tab loads: it covers the container it is
    /// asked to, tells the asker, and hides again when asked.
    /// </summary>
    public class WidgetLoadingTransition : MonoBehaviour
    {
        private void Awake()
        {
            this.Listeners()
                .Add<StartWidgetLoadingTransitionInEvent>(OnTransitionIn)
                .Add<StartWidgetLoadingTransitionOutEvent>(OnTransitionOut);
            gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private void OnTransitionIn(StartWidgetLoadingTransitionInEvent eventData)
        {
            if (eventData.Container != null)
            {
                transform.SetParentAndResetScale(eventData.Container);
            }
            gameObject.SetActive(true);
            eventData.OnCovered(this);
        }

        private void OnTransitionOut(StartWidgetLoadingTransitionOutEvent eventData)
        {
            if (eventData.Transition == this)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
