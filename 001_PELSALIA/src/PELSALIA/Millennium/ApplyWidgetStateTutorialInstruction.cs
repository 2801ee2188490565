/*
 * Abstract base for tutorial steps that find UI widgets by type and change their interactability,
 * visibility or cover. Begin starts a coroutine on the UpdatesSystem that polls FindViewUtil with
 * the configured type names, then hands the widgets it finds to the subclass's BeginWithTargets.
 * Subclasses choose which widgets get which effect and register the same call with revert set.
 * Each effect is applied only through the widget's initialization callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELSALIA.MoonshotsShared;
using PELSALIA.Millennium.Exceptions;
using ElroRia.Millenium.Scripts.UI.Utils;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public abstract class ApplyWidgetStateTutorialInstruction : TutorialInstruction, IValidateAssetCallbackReceiver
    {
        [SerializeField] private bool _inChildren = true;

        #region WidgetSelectionParameters

        [Header("Widget Selection")]
        [SerializeField]
        [Type(typeof(Widget))]
        private List<string> _parentsType;
        [SerializeField]
        [Type(typeof(Widget))]
        private string _targetType;
       

        #endregion

        #region ApplyEffectParameters

        [Header("Apply Effect")]
        [SerializeField]
        protected WidgetStateTutorialEffect WidgetState;

        #endregion

        #region WaitForObjectToAppears

        private const float WAIT_COROUTINE_SECONDS = 0.25f;
        /// <summary>
        /// With 0.25 s waits and the counter check below, polling gives up after 36 waits, about 9
        /// seconds.
        /// </summary>
        private const int   MAX_COROUTINE_RETRY_COUNT = 35;

        #endregion

        protected void ApplyWidgetState(Widget target, bool revert = false)
        {
            ApplyWidgetState(target, WidgetState, revert);
        }

        protected void ApplyWidgetState(Widget[] targets, bool revert = false)
        {
            for (int i = 0; i < targets.Length; i++)
            {
                var target = targets[i];
                ApplyWidgetState(target, revert);
            }
        }
    
        protected void ApplyWidgetState(List<Widget> targets, bool revert = false)
        {
            for (int i = 0; i < targets.Count; i++)
            {
                var target = targets[i];
                ApplyWidgetState(target, revert);
            }
        }
    
        /// <summary>
        /// On revert, a missing target only logs and returns. In every case the state is applied
        /// through the widget's initialization callback rather than directly.
        /// </summary>
        protected void ApplyWidgetState(Widget target, WidgetStateTutorialEffect state, bool revert = false)
        {
            if (revert && target == null)
            {
                Debug.Log("No target anymore");
                return;
            }
          
            target.AddOnInitializedCallback(
            (Widget widgetLoaded) =>
            {
                ApplyStateToWidgetWhenAvailable(widgetLoaded, state, revert);
            });
        }
        
        private static void ApplyStateToWidgetWhenAvailable(
                   Widget target,
                   WidgetStateTutorialEffect state,
                   bool shouldRevertAction)
        {
            // Each Ternary flag acts only when set. True sets the property to true, and to false
            // on revert; False does the opposite; any other value leaves the property untouched.
            if (state.Interactable == Ternary.True)
            {
                target.Interactable = !shouldRevertAction;
            }
            else if (state.Interactable == Ternary.False)
            {
                target.Interactable = shouldRevertAction;
            }

            if (state.Visible == Ternary.True)
            {
                target.Visible = !shouldRevertAction;
            }
            else if (state.Visible == Ternary.False)
            {
                target.Visible = shouldRevertAction;
            }

            // Applying spawns the cover widget with a sliced, centre-filled image, either inside
            // the target or next to it under its parent, depending on SpawnInside.
            if (state.UnavailableCover != null)
            {
                if (state.UnavailableCover.TutorialCover != null && shouldRevertAction == false)
                {
                    var coverParent =  state.UnavailableCover.SpawnInside ? target.transform : target.transform.parent;
                    AssetProvider.GetWidget(state.UnavailableCover.TutorialCover, 
                        new ImageParameters
                        {
                            Sprite = state.UnavailableCover.Sprite,
                            Color = state.UnavailableCover.Color,
                            ImageType = Image.Type.Sliced,
                            FillCenter = true
                        }, coverParent);
                }
                else if (shouldRevertAction && target != null)
                {
                    // The search starts at the parent and covers the parent itself and all
                    // descendants, including inactive ones, so it finds covers spawned in either
                    // place; only the first one found is disposed.
                    var cover = target.transform.parent.GetComponentInChildren<TutorialCover>(true);
                    if (cover != null)
                    {
                        cover.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Sealed so that every subclass goes through the target polling; subclasses customize
        /// BeginWithTargets instead.
        /// </summary>
        public sealed override void Begin()
        {
            GetTargetWidgetsWhenAvailable();
        }

        protected void GetTargetWidgetsWhenAvailable()
        {
            Systems.Get<UpdatesSystem>().StartCoroutine(GetTargetsWhenAvailable());
        }
        private IEnumerator GetTargetsWhenAvailable()
        {
            var waitForSeconds = new WaitForSeconds(WAIT_COROUTINE_SECONDS);
            var targets        = GetTargetsOrNull();
            int coroutine_calls = 0;
            while (targets == null)
            {
                // The check runs before each wait. Counter values 0 to 35 pass and the 37th check
                // throws, so BeginWithTargets is never called and the message reports 37.
                if (coroutine_calls++ > MAX_COROUTINE_RETRY_COUNT)
                {
                    throw new TargetWidgetsUnavailableException($"Could not get targets on {this.GetType().Name}, tried for {coroutine_calls} times");
                }
                yield return waitForSeconds;
                targets = GetTargetsOrNull();
            }
            BeginWithTargets(targets);
        }
        

        /// <summary>
        /// Only a null result keeps the polling loop waiting; an empty array would be passed
        /// straight on to BeginWithTargets.
        /// </summary>
        protected internal Widget[] GetTargetsOrNull()
        {
            return FindViewUtil.GetTargetsFrom(_targetType, _parentsType, _inChildren);
        }
        protected abstract void BeginWithTargets(Widget[] targets);

        /// <summary>
        /// Checks that the stored type names resolve through Type.GetType, which searches only the
        /// executing assembly and mscorlib when a name is not assembly-qualified; a null parent
        /// list counts as valid.
        /// </summary>
        public bool IsAssetValid()
        {
            if (Type.GetType(_targetType) == null)
            {
                return false;
            }

            if (_parentsType != null)
            {
                for (int i = 0; i < _parentsType.Count; i++)
                {
                    string parentType = _parentsType[i];
                    if (Type.GetType(parentType) == null)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
