/*
 * Shows a combat asset as an icon with an optional name label. The icon and name come from the
 * units system when it knows the id, otherwise from the traps system. Parameters are refreshed
 * first, and then the spawned widgets are updated on initialization and on every data change.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class CombatAssetEntry : Widget<CombatAssetEntryParameters>
	{
		[UnityEngine.SerializeField][SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent	Text;
		[UnityEngine.SerializeField][SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent	Icon;

		private UnitsSystem 			_unitsSystem;
		private ElroRia.Millenium.Units.TrapsSystem _trapsSystem;

		/// <summary>
		/// The systems are cached before base.Awake runs, because later initialization reads them.
		/// </summary>
		protected override void Awake()
		{
			_unitsSystem = Systems.Get<UnitsSystem>();
			_trapsSystem = Systems.Get<ElroRia.Millenium.Units.TrapsSystem>();
			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			UpdateComponentsParameters();
			
			var promises = new List<IPromise>
			{
				SpawnContentInLayout(Icon, Icon.Parameters)
			};

			// The label is spawned only when ShowText is set, so Text may have no widget
			// afterwards.
			if (Model.ShowText)
			{
				promises.Add(SpawnContentInLayout(Text, Text.Parameters));
			}

			return Promise.All(promises);
		}

		protected void UpdateComponentsParameters()
		{
			// Both systems are used through the shared CombatAssetSystem type, so the lookups
			// below work for either source.
			var assetSystem = Systems.Get<UnitsSystem>().HasAsset(Model.CombatAssetWodId)
				? (ElroRia.Millenium.Units.CombatAssetSystem)_unitsSystem
				: (ElroRia.Millenium.Units.CombatAssetSystem)_trapsSystem;
			
			Icon.Parameters.SpriteId = assetSystem.GetIcon(Model.CombatAssetWodId);
			Text.Parameters.Text = assetSystem.GetName(Model.CombatAssetWodId);
		}

		/// <summary>
		/// Icon is always spawned in InitializeData, so it is updated without a null check.
		/// </summary>
		protected void UpdateComponentsData()
		{
			Icon.As<ImageWidget>().UpdateData(Icon.Parameters);

			var label = Text.As<LabelWidget>();
			if (label != null)
			{
				label.UpdateData(Text.Parameters);
			}
			else if (Model.ShowText)
			{
				// The label is spawned lazily when it was skipped at initialization and text is shown.
				SpawnContentInLayout(Text, Text.Parameters);
			}
		}

		protected override IPromise OnDataChanged()
		{
			UpdateComponentsParameters();
			UpdateComponentsData();
			return base.OnDataChanged();
		}
	}
}
