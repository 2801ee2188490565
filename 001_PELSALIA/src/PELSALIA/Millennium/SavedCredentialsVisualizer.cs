/*
 * Shows each saved player id in an editable input field and keeps the fields in step with the
 * SavedCredentials asset. Fields are created on demand, one per credential index, and reused on
 * later refreshes. Editing a field writes the parsed id back into the list in memory. Each new
 * field gets a user state component that can ask the scroll view to move to its entry.
 */
namespace PELSALIA.Millennium {
    using ElroRia.Moonshots.Shared;

    using UnityEngine;

    using System.Collections.Generic;

    using UnityUI = UnityEngine.UI;

    public class SavedCredentialsVisualizer : MonoBehaviour
    {
        [SerializeField]
        private SavedCredentials _savedCredentials;
        
        [SerializeField]
        private RectTransform _content;
        
        [SerializeField]
        private ScrollRectMoonshots _scrollRect;

        [SerializeField]
        private UnityUI.InputField _prefab;
        
        [SerializeField]
        private ColorReference _active, _success, _failure;

        private List<UnityUI.InputField> _texts = new List<UnityUI.InputField>();

        private void Start()
        {
            // Assigning rather than adding makes this view the only OnChanged handler. OnDestroy
            // clears it again.
            this._savedCredentials.OnChanged = this.UpdateData;
            this.UpdateData();
        }

        private void UpdateData()
        {
            for (int i = 0; i < this._savedCredentials.SavedPlayerIds.Count; i++)
            {
                // Copied so that each listener captures its own index rather than the shared loop
                // variable.
                var index = i;
                var credential = this._savedCredentials.SavedPlayerIds[i];

                // Creates fields only up to index i and reuses the ones that already exist.
                while(this._texts.Count <= i)
                {
                    this._texts.Add(this.SetupInputField(credential.PlayerId));
                }

                var field = this._texts[i];
                field.text = credential.PlayerId.ToString();
                // Listeners are replaced on every refresh, so a reused field never keeps a handler
                // bound to an earlier index.
                field.onEndEdit.RemoveAllListeners();
                field.onEndEdit.AddListener(value =>
                {
                    var c = this._savedCredentials.SavedPlayerIds[index];
                    // Writes the edited id into the list in memory; non-numeric text restores the
                    // current id in the field.
                    if (long.TryParse(value, out var parsedId))
                    {
                        c.PlayerId = parsedId;
                    }
                    else
                    {
                        field.text = c.PlayerId.ToString();
                    }
                });
            }

        }

        private void OnDestroy()
        {
            this._savedCredentials.OnChanged = null;
        }

        private UnityUI.InputField SetupInputField(long playerId)
        {
            var field = Instantiate(this._prefab, this._content);
            field.gameObject.AddComponent<EventHandler>();
            var logic = field.gameObject.AddComponent<WorldmapDebuggerUserStateComponent>();

            logic.InitializeData(playerId, this.UpdateScrollPosition,
                this._active, this._success, this._failure);

            return field;
        }

        void UpdateScrollPosition(float activeEntryPosition, float entryHeight)
        {
            var contentHeight = this._content.sizeDelta.y;
            // Maps the entry position into the range 0 to 1 relative to the content height. With
            // height 400 and position -100, the result is 300 / 400 = 0.75.
            var position = Mathf.Clamp01((contentHeight + activeEntryPosition) / contentHeight);
            if (Systems.Get<UpdatesSystem>())
            {
                this._scrollRect.ForceScrollPosition(position);
            }
        }
    }
}
