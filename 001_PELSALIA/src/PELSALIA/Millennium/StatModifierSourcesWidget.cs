/*
 * Shows an "all" check box plus one image check box per stat modifier source, so the user can
 * choose which sources are active. Before spawning, UpdateSources builds one slot per entry of
 * Model.Sources from the Default template, each starting checked. Toggling one source edits the
 * working set _sources, reports it through OnSourcesChanged and updates the "all" box to match.
 * Toggling "all" resets the working set to every source or none and sets each source box to match.
 * Dispose clears the generated slots.
 */
using System.Collections.Generic;
using MoonshotsShared.UI.Widgets.CheckBox;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class StatModifierSourcesParameters : WidgetParameters
    {
        public System.Action<HashSet<string>> OnSourcesChanged;
        public HashSet<string> Sources;
    }
    [System.Serializable]
    public class StatModifierSourcesWidget : Widget<StatModifierSourcesParameters>
    {
        [UnityEngine.SerializeField][SlotConstrain(typeof(CheckBoxWidget))]            protected CheckBoxSlotContent All;
        [UnityEngine.SerializeField][SlotConstrain(typeof(CheckBoxImageWidget))]       protected CheckBoxSlotContent Default;
        [UnityEngine.SerializeField][SlotConstrain(typeof(CheckBoxImageWidget))]       protected List<CheckBoxSlotContent> Sources;
        [UnityEngine.SerializeField]                                                   protected Affix IconAffix;

        private HashSet<string> _allSources;
        private HashSet<string> _sources;

        protected override ElroRia.Moonshots.Shared.IPromise InitializeData()
        {
            All.Parameters.OnStateChanged = OnAllChecked;
            UpdateSources();

            return Promise.All(SpawnContentInLayout(All, All.Parameters),
                SpawnContentInLayout(Sources, sources => sources.Parameters));
        }

        protected void UpdateSources()
        {
            // _allSources is the model's own set, not a copy; only _sources is copied and then
            // changed.
            _allSources = Model.Sources;
            _sources = new HashSet<string>(_allSources);

            foreach (var source in _allSources)
            {
                // Appends to the serialized Sources list, which Dispose clears. Each
                // OnStateChanged closure captures its own source string.
                Sources.Add(new CheckBoxSlotContent
                {
                    Content = Default.Content,
                    SlotId = Default.SlotId,
                    Parameters = new CheckBoxParameters
                    {
                        InitialState = true,
                        OnStateChanged = (value) => { OnSourceChecked(source, value); },
                        SpriteId = IconAffix.Format(source)
                    }
                });
            }
        }

        private void OnAllChecked(bool value)
        {
            // A new set replaces _sources, so a caller still holding the set reported earlier no
            // longer sees later changes.
            _sources = value ? new HashSet<string>(_allSources) : new HashSet<string>();

            for (int i = 0; i < Sources.Count; i++)
            {   
                Sources[i].As<CheckBoxImageWidget>().SetState(value);
            }

            // Callbacks receive the live working set, not a copy.
            Model.OnSourcesChanged?.Invoke(_sources);
        }

        private void OnSourceChecked(string source, bool value)
        {
            if (value)
            {
                _sources.Add(source);
            }
            else
            {
                _sources.Remove(source);
            }

            Model.OnSourcesChanged?.Invoke(_sources);

            UpdateAllCheckBox();
        }

        private void UpdateAllCheckBox()
        {
            // Comparing counts is enough because _sources only ever holds members of _allSources.
            // With 3 sources, unchecking one leaves 2 and clears "all"; checking it again restores
            // 3 and checks "all".
            All.As<CheckBoxWidget>().SetState(_sources.Count == _allSources.Count);
        }

        public override void Dispose()
        {
            _allSources = _sources = null;

            Sources.Clear();

            base.Dispose();
        }
    }
}
