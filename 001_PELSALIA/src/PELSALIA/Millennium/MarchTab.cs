using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Widget that aggregates all ongoing marches of an army and displays them in <see cref="MarchList"/>.
    /// </summary>
    public class MarchTab : TabWidget<ScreenWithTabsParameters>
    {
        /// <summary>
        /// The slot in which a <see cref="MarchList"/> will be placed.
        /// <see cref="MarchEntries"/> will hold the <see cref="MarchList"/> that will display the different ongoing marches.
        /// </summary>
        [SlotConstrain(typeof(MarchList))] [SerializeField]
        protected MarchListSlotContent MarchEntries;
                
        /// <summary>
        /// The slot in which a <see cref="InformationWidget"/> will be placed.
        /// </summary>
        [SlotConstrain(typeof(InformationWidget))] [SerializeField]
        protected InformationSlotContent InfoBox;

        /// <summary>
        /// The slot in which a <see cref="LabelWidget"/> will be placed. <see cref="EmptyMessage"/> will show an advice message in case the entry list is empty.
        /// </summary>
        [SlotConstrain(typeof(LabelWidget))] [SerializeField]
        protected LabelSlotContent EmptyMessage;
        
        [SerializeField]
        protected LocalizationKey InfoText;
        
        [SerializeField]
        protected LocalizationKey InfoEmptyText;

        /// <summary>
        /// Localization key for text to be displayed in <see cref="EmptyMessage"/> if the send troops list is empty.
        /// </summary>
        [SerializeField]
        protected LocalizationKey EmptyText;
        
        /// <summary>
        /// Specifies if the tab should be updated each X seconds
        /// </summary>
        [SerializeField]
        protected bool              ShouldUpdate;
        
        /// <summary>
        /// The frequency (in seconds) at which the tab will be updated. Only take effect if <see cref="ShouldUpdate"/> is set to true
        /// </summary>
        [SerializeField]
        protected float             UpdateFrequency = 60f;
        
        protected MarchSystem                MarchSystem;
        private  UpdateHandler               _updateHandler;

        protected override void Awake()
        {
            MarchSystem = Systems.Get<MarchSystem>();
            // The handler is built with the frequency as it stands at Awake, so later changes to
            // UpdateFrequency do not affect it.
            _updateHandler = this.CreateUpdateHandler(UpdateMarches, UpdateFrequency);
            base.Awake();
        }

        protected override void AddListeners()
        {
            if (ShouldUpdate)
                _updateHandler.StartUpdate(0f);
            base.AddListeners();
        }
        
        protected override void RemoveListeners()
        {
            if (_updateHandler != null)
                _updateHandler.StopUpdate();
            Listeners().RemoveAll();
            base.RemoveListeners();
        }

        protected override IPromise InitializeData()
        {
            EmptyMessage.Parameters.LocId             = EmptyText;
            // All list callbacks must be set before the list spawns, since its first build already
            // uses them.
            MarchEntries.Parameters.DefaultEntryParameters     = GetDefaultEntryParameters();
            MarchEntries.Parameters.ShowMarchFunc     = ShouldShowMarch;
            MarchEntries.Parameters.SortFunc          = Compare;
            MarchEntries.Parameters.OnClickAction     = OnMarchClicked;
            MarchEntries.Parameters.OnDisplayedMarchesChanged = OnDisplayedMarchesChanged;

            // Spawning in sequence keeps the empty message and info box ready before the list
            // spawns and reports its first set of marches.
            return Promise.Sequence(
                () => SpawnContentInLayout(EmptyMessage,  EmptyMessage.Parameters), 
                () => SpawnContentInLayout(InfoBox,       InfoBox.Parameters), 
                () => SpawnContentInLayout(MarchEntries,  MarchEntries.Parameters),
                () => base.InitializeData()
            );
        }
        
        public override void OnInitialized()
        {
            // This initial visibility is overridden as soon as the list reports which marches it
            // displays.
            InfoBox.As<InformationWidget>().Visible = InfoText != null && InfoEmptyText != null;
            base.OnInitialized();
        }
        
        /// <summary>
        /// This method triggers when new march list is displayed. 
        /// </summary>
        /// <param name="marches">The collection of displayed marches</param>
        protected virtual void OnDisplayedMarchesChanged(List<March> marches)
        {
            bool noMarches = marches == null || marches.Count == 0;
            EmptyMessage.As<LabelWidget>().Visible = noMarches;
            InfoBox.Parameters.LabelParameters.LocId = noMarches ? InfoEmptyText : InfoText;
            // The info box is hidden when the text for the current state is unset.
            InfoBox.As<InformationWidget>().Visible = InfoBox.Parameters.LabelParameters.LocId != null;
            InfoBox.As<InformationWidget>().UpdateData(InfoBox.Parameters);
        }

        /// <summary>
        /// This method triggers every timer
        /// </summary>
        protected virtual void UpdateMarches()
        {
        }

        /// <summary>
        /// The method used to get the entry parameters to be used when creating the '<see cref="MarchEntryBase"/>'.
        /// </summary>
        protected virtual MarchEntryParameters GetDefaultEntryParameters()
        {
            // The default template produces expanding entries; subclasses can return another
            // parameters type.
            return new MarchEntryExpandingParameters();
        }
        
        /// <summary>
        /// The method used to decide which <see cref="March"/> should be displayed in the list.<br/>
        /// </summary>
        protected virtual bool ShouldShowMarch(March march)
        {
            return true;
        }

        /// <summary>
        /// The method used to sort the <see cref="March"/> that are going to be displayed in the list.<br/>
        /// </summary>
        protected virtual int Compare(March march1, March march2)
        {
            // Ordering is delegated to MarchSystem by default.
            return MarchSystem.CompareMarchesForSorting(march1, march2);
        }

        /// <summary>
        /// The method that will be executed when a <see cref="MarchEntryExpanding"/> is clicked.
        /// </summary>
        protected virtual void OnMarchClicked(March march)
        {
        }
    }
}
