/*
 * A list entry made of a header label and a nested entry list. InitializeData copies the model's
 * header text and entries into the slot parameters, then spawns the header followed by the list.
 * OnInitialized sets the list spacing to SPACING, and Dispose puts it back to zero.
 * ApplyParameters pushes new entries into the spawned list before the base class handles the rest.
 */
namespace PELSALIA.Millennium
{
    using System.Collections.Generic;
    using ElroRia.Moonshots.Shared;

    public class ScheduledEventSet : ListEntry<ScheduledEventSetParameters>
    {
        private const float SPACING = 10f;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Header;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent Entries;

        protected override IPromise InitializeData()
        {
            this.Header.Parameters.LocalizedText = this.Model.HeaderLocalizedText;
            this.Entries.Parameters.EntriesParameters = this.Model.Entries;
            
            // Sequence takes factories, so the entry list starts spawning only after the header's
            // promise resolves.
            return Promise.Sequence(
                () => this.SpawnContentInLayout(this.Header, this.Header.Parameters),
                () => this.SpawnContentInLayout(this.Entries, this.Entries.Parameters));

        }

        public override void OnInitialized()
        {
            this.Entries.As<EntryList>().SetSpacing(SPACING);
            base.OnInitialized();
        }

        public override void Dispose()
        {
            // Returns the spacing set in OnInitialized to zero before the base class disposes.
            this.Entries.As<EntryList>().SetSpacing(0);
            base.Dispose();
        }

        /// <summary>
        /// The entries are taken from the incoming parameters before
        /// the base class applies them.
        /// </summary>
        public override void ApplyParameters(ScheduledEventSetParameters parameters)
        {
            this.Entries.Parameters.EntriesParameters = parameters.Entries;
            // Updates the spawned list in place with the new entries, so this relies on
            // InitializeData having already spawned it.
            this.Entries.As<EntryList>().UpdateData(this.Entries.Parameters);

            base.ApplyParameters(parameters);
        }
    }

    public class ScheduledEventSetParameters : WidgetParameters
    {
        public string HeaderLocalizedText;
        /// <summary>
        /// Each object is passed unchanged to the entry list as one entry's parameters.
        /// </summary>
        public List<object> Entries;
    }
}
