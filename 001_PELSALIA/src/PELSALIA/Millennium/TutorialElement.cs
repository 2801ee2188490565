/*
 * Runs a tree of tutorial elements. Each node owns runtime clones of its children and starts them
 * one at a time. It hands each child a callback that starts the next active child, and the last
 * active child's callback ends the node. End runs once: it unsubscribes from the skip event,
 * invokes the node's own completion callback so the parent can move on, and destroys the clone.
 * InstantiateElements must fill the children before InitializeElement, or the node sees none.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    //! <summary>
    //! Base tutorial element. Contains a list of TutorialElements that are reset to the instances of this type when instantiated
    //! </summary>
    public class TutorialElement : ScriptableObject
    {
        [NonSerialized]
        protected Action OnComplete;

        [Tooltip("De/Activates all elements of this type")]
        public bool Active = true;

        /// <summary>
        /// Guards End so that completion and destruction happen only once.
        /// </summary>
        private bool _done;

        [NonSerialized]
        private readonly List<TutorialElement> _castedTutorialElements = new List<TutorialElement>();

        [NonSerialized]
        public TutorialElement Definition;
        private List<TutorialElement> TutorialElements => _castedTutorialElements;

        /// <summary>
        /// When true, a node with no children, or whose first child is inactive, ends as soon as it
        /// is initialized. Overriders return false to keep the node running.
        /// </summary>
        protected virtual bool EndIfTutorialElementsNullOrEmpty => true;

        public virtual void InstantiateElements()
        {

        }

        public void AddCastedTutorialElement(TutorialElement instance, TutorialElement definition)
        {
            _castedTutorialElements.Add(instance);
            instance.Definition = definition;
            instance.InstantiateElements();
        }

        public virtual void End()
        {
            if (_done)
            {
                return;
            }
            _done = true;

            EventsManager.RemoveListener<SkipFirstTimeExperienceEvent>(OnSkipFirstTimeExperienceEvent);

            OnComplete?.Invoke();

            Destroy(this);
        }

        public virtual void InitializeElement(Action onComplete)
        {
            EventsManager.AddListener<SkipFirstTimeExperienceEvent>(OnSkipFirstTimeExperienceEvent, this);

            OnComplete = onComplete;
            
            if (TutorialElements != null && TutorialElements.Count > 0 && TutorialElements[0].Active)
            {
                InitializeElement(0);
            }
            else if (EndIfTutorialElementsNullOrEmpty)
            {
                End();
            }
        }

        private void InitializeElement(int index)
        {
            // Scans backward for any active child after index, and finding none means this child
            // gets End as its callback. Example: with A active, B inactive and C active, A's
            // callback reaches B, B is skipped, and C receives End.
            bool isLastElement = true;
            for(int i = TutorialElements.Count - 1; i > index; i--)
            {
                if (TutorialElements[i].Active)
                {
                    isLastElement = false;
                    break;
                }
            }

            if (TutorialElements[index].Active)
            {
                if (isLastElement)
                {
                    TutorialElements[index].InitializeElement(End);
                }
                else
                {
                    TutorialElements[index].InitializeElement(() => InitializeElement(++index));
                }
            }
            else if (index < TutorialElements.Count)
            {
                InitializeElement(++index);
            }
            else
            {
                End();
            }
        }

        private void OnSkipFirstTimeExperienceEvent(SkipFirstTimeExperienceEvent eventData)
        {
            // Cleared first so that End does not advance the parent. Every subscribed node ends
            // itself on this same event instead.
            OnComplete = null;
            End();
        }
    }
}
