/*
 * Plays the loading-panel transition in response to the PlayLoadingPanelsTransitionIn and
 * PlayLoadingPanelsTransitionOut events. The panels widget is loaded lazily under this object on
 * the first request, and the request is replayed once the widget is available.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class LoadingPanelsTransition : MonoBehaviour
    {
        [SerializeField] 
        private LoadingPanels _loadingPanelsWidget;

        private LoadingPanels _loadingPanels;

        private void Start()
        {
            // Listeners are registered in Start, so events raised before this object starts are
            // not handled.
            this.Listeners()
                .Add<PlayLoadingPanelsTransitionIn>(OnPlayLoadingPanelsTransitionIn)
                .Add<PlayLoadingPanelsTransitionOut>(OnPlayLoadingPanelsTransitionOut);
        }

        private void OnPlayLoadingPanelsTransitionIn(PlayLoadingPanelsTransitionIn eventData)
        {
            PlayLoadingPanelsTransition(eventData.OnComplete);
        }

        private void OnPlayLoadingPanelsTransitionOut(PlayLoadingPanelsTransitionOut eventData)
        {
            PlayLoadingPanelsTransition(eventData.OnComplete, false);
        }

        private void PlayLoadingPanelsTransition(Action onComplete, bool forward = true)
        {
            // On the first call the widget is fetched asynchronously, and this method calls itself
            // again with the same arguments once the instance is cached.
            if (_loadingPanels == null)
            {
                AssetProvider.GetWidget(_loadingPanelsWidget, null, transform)
                    .Then(widget =>
                    {
                        _loadingPanels = widget as LoadingPanels;
                        PlayLoadingPanelsTransition(onComplete, forward);
                    }); 
                return; 
            }
            
            // Forward covers the screen with AnimateIn; the out event passes false to run
            // AnimateOut instead.
            if (forward)
            {
                _loadingPanels.AnimateIn(onComplete);
            }
            else
            {
                _loadingPanels.AnimateOut(onComplete);
            }
        }
    }
}
