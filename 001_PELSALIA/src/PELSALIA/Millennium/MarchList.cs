/*
 * Builds the list's entry parameters from the march system's marches, filtered by ShowMarchFunc,
 * optionally sorted by SortFunc, each a clone of DefaultEntryParameters given its march and the
 * click action. The list rebuilds and redraws on every MarchesUpdatedEvent and reports the
 * displayed marches through OnDisplayedMarchesChanged.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// This component shows a list of marches based on the data provided by the <see cref="MarchListParameters"/>.<br/>
    /// </summary>
    public class MarchList : EntryListBase<MarchListParameters>
    {
        private MarchSystem _marchSystem;
        
        private List<March> _marches;

        protected override void Awake()
        {
            _marchSystem = Systems.Get<MarchSystem>();
            base.Awake();
        }

        protected override IPromise InitializeEntries()
        {
            // Entry parameters are built before the base initialization spawns the entries from
            // them.
            UpdateMarchEntries();

            return base.InitializeEntries();
        }
        
        protected override void AddListeners()
        {
            base.AddListeners();
            Listeners().Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            Listeners().RemoveAll();
        }

        protected void UpdateMarchEntries()
        {
            Model.EntriesParameters = new List<object>();
            _marches              = _marchSystem.GetMarchesThatMatch(Model.ShowMarchFunc);
            if (Model.SortFunc != null)
                _marches.Sort(Model.SortFunc);

            for (int i = 0; i < _marches.Count; i++)
            {
                // Cloning keeps the shared template unchanged; a clone that is not
                // MarchEntryParameters is skipped.
                var entryParameters = Model.DefaultEntryParameters.Clone() as MarchEntryParameters;
                if (entryParameters == null)
                {
                    continue;
                }

                entryParameters.March  = _marches[i];
                entryParameters.Action = Model.OnClickAction;
                Model.EntriesParameters.Add(entryParameters);
            }

            // The callback receives the whole filtered and sorted list, including marches whose
            // entry was skipped.
            if (Model.OnDisplayedMarchesChanged != null)
                Model.OnDisplayedMarchesChanged(_marches);
        }

        private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
        {
            UpdateMarchEntries();
            // Reapplies the rebuilt parameters so the displayed entries match the new march set.
            UpdateData(Model);
        }
        
        public List<March> GetDisplayedMarches()
        {
            // Returns the list built by the last UpdateMarchEntries call, or null before the first
            // one.
            return _marches;
        }
    }
}
