/*
 * Information dialog with an optional size and an optional table. InitializeData applies the
 * model's size config when one is set, then runs the base initialization and the table spawn
 * together. Once initialized, a spawned table gets 50 bottom padding and 5 spacing.
 */
using ElroRia.Moonshots.Shared;
using System.Linq;
using UnityEngine;
using UnityEngine.Assertions;

namespace PELSALIA.Millennium
{
    public class InformationDialog : InformationDialogBase<InformationDialogParameters>
    {
        [SerializeField, SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent TableContent;

        protected override IPromise InitializeData()
        {
            if (Model.DialogSizeConfig != null)
            {
                Size = Model.DialogSizeConfig;
            }
            
            return Promise.All(base.InitializeData(), SpawnTable());
        }

        public override void OnInitialized()
        {
            if (TableContent.contentInstance)
            {
                // The contentInstance check skips these layout tweaks when SpawnTable returned
                // early and no table was spawned.
                TableContent.As<EntryList>().SetBottomPadding(50);
                TableContent.As<EntryList>().SetSpacing(5f);
            }
            base.OnInitialized();
        }

        private IPromise SpawnTable()
        {
            // A null or empty table list resolves at once and leaves the table slot unspawned.
            if (Model.TableParameters == null || Model.TableParameters.Count <= 0) {
                return Promise.Resolved();
            }
            TableContent.Parameters.EntriesParameters = Model.TableParameters;

            return SpawnContentInLayout(TableContent, TableContent.Parameters);
        }
    }
}
