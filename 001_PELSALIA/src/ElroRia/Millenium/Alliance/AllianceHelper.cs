/*
 * A scene component that holds the alliance feature's inspector-set configuration and turns it
 * into UI events. That configuration covers screen and dialog asset references, right ids, error
 * localizations and rule ids. On Start it fetches AllianceSystem and registers itself there, so
 * other code reaches it through AllianceSystem.AllianceHelper, and OnDestroy asks that same system
 * to reset. Most of its methods build parameter objects and send OpenDialog or OpenScreen events
 * through EventsManager, taking asset names from the serialized references and category entry
 * lists. The join and created dialogs both lead to GoToAllianceScreen, which first tries the
 * delayed one-time reward tied to AllianceJoinRewardRule and then opens the alliance screen.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using ElroRia.Millenium.Alliance.Widgets;
using AlliancePublicProfileScreen = ElroRia.Millenium.Alliance.Widgets.AlliancePublicProfileScreen;
using PELSALIA.Millennium;
using ElroRia.Millenium.Account.Widgets;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Alliance
{
	public class AllianceHelper : MonoBehaviour
	{
		/// <summary>
		/// Groups one right id per alliance permission so they can be set together in the
		/// inspector; code outside reads them through the read-only AllianceRightIds property.
		/// </summary>
		[System.Serializable]
		public class AllianceRightWodIds
		{
			public WodIdAsset KickMembers;
			public WodIdAsset DisbandAlliance;
			public WodIdAsset PurchaseFromAllianceStoreCatalog;
			public WodIdAsset LeaveTheAlliance;
			public WodIdAsset ChangeAllianceHeadline;
			public WodIdAsset ManageAllianceInvites;
			public WodIdAsset PromoteMembers;
			public WodIdAsset DemoteMembers;
			public WodIdAsset SendMailToWholeAlliance;
			public WodIdAsset ChangeAllianceNameAndTag;
			public WodIdAsset ChangeAllianceSymbol;
		}

		[SerializeField]
		private AllianceRightWodIds _allianceRightWodIds;

		/// <summary>
		/// Assigned only in Start, and OnDestroy calls into it, so OnDestroy relies on Start having
		/// run first.
		/// </summary>
		AllianceSystem _allianceSystem;

		[SerializeField] public AssetReference AllianceCreatedConfirmationDialog;
		[SerializeField] public AssetReference AllianceCreationConfirmationDialog;
		[SerializeField] public AssetReference AllianceScreen;
		[SerializeField] public AssetReference JoinedAllianceDialog;
		[SerializeField] public AssetReference SendViewAllianceInviteScreenApplicationsTab;
		[SerializeField] public AssetReference JoinAllianceTab;
		[SerializeField] public AssetReference RankChangeScreen;
		[SerializeField] public AssetReference AllianceTransferLeadershipConfirmationDialog;
		[SerializeField] public AssetReference AllianceTransferedLeadershipDialog;
		[SerializeField] public AssetReference AllianceManageMembersDialog;
		[SerializeField] public AssetReference AllianceConfirmKickMemberDialog;
		[SerializeField] public AssetReference AllianceInformationKickMemberDialog;
		[SerializeField] public AssetReference PlayerProfileScreen;
		[SerializeField] public AssetReference OneTimeRewardDialog;
		[SerializeField] public AssetReference LeftAllianceDialog;
		[SerializeField] public FloatingActionButtonDefaultParameters AllianceHelpButtonParameters;
		[SerializeField] public ScriptableGuid AllianceHelpButtonSlot;

		/// <summary>
		/// Cache of asset names filled lazily from _allAllianceScreens by AllAllianceScreenIds.
		/// </summary>
		private List<string> _allAllianceScreenIds;
		[SerializeField] private List<AssetReference> _allAllianceScreens = new List<AssetReference>();

		public List<string> AllAllianceScreenIds
		{
			get
			{
				// The cache is rebuilt only while it is null or empty. An empty source list is
				// therefore rescanned on every read, while a filled cache is kept and later
				// changes to _allAllianceScreens are not picked up. Example: three references give
				// three names in the same order.
				if (_allAllianceScreenIds == null || _allAllianceScreenIds.Count <= 0)
				{
					_allAllianceScreenIds = new List<string>();
					for (int i = 0; i < _allAllianceScreens.Count; i++)
					{
						_allAllianceScreenIds.Add(_allAllianceScreens[i].AssetName);
					}
				}
				return _allAllianceScreenIds;
			}
		}

		/// <summary>
		/// Each entry maps a ManageAllianceScreenCategoryType to an asset reference and a list of
		/// required rights. The name lookup here reads these entries, and so does the rank filter
		/// in AllianceManageHandler.
		/// </summary>
		public List<AllianceManageCategoryRightLink> ManageAllianceScreenEntries = new List<AllianceManageCategoryRightLink>();

		public List<AllianceManageCategoryRightLink> AllianceScreenEntries = new List<AllianceManageCategoryRightLink>();

		[SerializeField] public string AllianceSymbolFallback;

		[SerializeField] public IncentivizedAllianceScreenParameters IncentivizedJoinScreenRewardParameters;
		[SerializeField] public IncentivizedAllianceScreenParameters IncentivizedJoinDialogParameters;
		/// <summary>
		/// Mining rig level threshold for CanCreateAlliance; the default is 5, but a value set in
		/// the inspector replaces it.
		/// </summary>
		[SerializeField] int _allianceCreationMinlevel = 5;
		[SerializeField] private LocalizationKey _createdAllianceDialogDescription;

		/// <summary>
		/// Searched by error code in OpenCreateAllianceErrorDialog; codes without an entry fall
		/// back to affix formatting.
		/// </summary>
		[SerializeField] private List<ErrorCodeLocalization> _errorCodeCreateAllianceDescLocas = new List<ErrorCodeLocalization>();
		[SerializeField] private List<ErrorCodeLocalization> _errorCodeCreateAllianceTitleLocas = new List<ErrorCodeLocalization>();
		[SerializeField] private AssetReference _errorDialog = null;

		[SerializeField] public LocalizationKey GenericNameTag;

		[SerializeField] public WodIdAsset AllianceCreationCostRule;

        [SerializeField] public WodIdAsset AllianceJoinRewardRule;

        [SerializeField] public WodIdAsset AllianceDefaultLanguageConstant;

        public AllianceRightWodIds AllianceRightIds { get { return _allianceRightWodIds; } }

        void Start()
		{
			// Registers this instance so AllianceSystem.AllianceHelper returns it; methods that go
			// through that property, such as OpenPublicAllianceScreen and AllianceManageHandler's
			// lookups, need this to have run.
			_allianceSystem = Systems.Get<AllianceSystem>();
			_allianceSystem.SetAllianceHelper(this);
		}

		private void OnDestroy()
		{
			_allianceSystem.ResetOnReconnection_System();
		}

		public bool CanCreateAlliance()
		{
			// to Create an alliance, the mining rig needs to reach at least level 5
			int miningRigCharacteristicId = Systems.Get<Buildings.MillenniumBuildingSystem>().Helper.MiningRigCharacteristicId.Id;
			BuildingSystem buildingSystem = Systems.Get<BuildingSystem>();
			IBuildingWod miningRigBuilding = buildingSystem.GetAnyBuildingOfCharacteristic(miningRigCharacteristicId);
			bool isSameLevelAsRequirement = buildingSystem.IsBuildingUnderConstructionByCharacteristicId(miningRigCharacteristicId);
			// Creation is allowed when the rig is above the threshold, or exactly at it while no
			// building of that characteristic is under construction. With a threshold of 5: level
			// 6 passes, level 5 idle passes, level 5 under construction fails, level 4 fails, and
			// no rig at all fails.
			if (miningRigBuilding != null && (miningRigBuilding.Level > _allianceCreationMinlevel || (!isSameLevelAsRequirement && miningRigBuilding.Level == _allianceCreationMinlevel)))
			{
				return true;
			}

			return false;
		}

		public string GetAllianceManageScreenCategoryNameByType(ManageAllianceScreenCategoryType categoryType)
		{
			// Returns the asset name of the first entry whose category matches; the call assumes
			// such an entry exists for the requested type.
			return ManageAllianceScreenEntries.Find(asset => asset.ManageAlliance == categoryType).AssetReference.AssetName;
		}

		public string GetAllianceScreenCategoryNameByType(AllianceScreenCategoryType categoryType)
		{
			return AllianceScreenEntries.Find(asset => asset.AllianceScreenType == categoryType).AssetReference.AssetName;
		}

		public void ShowAllianceJoinDialog()
		{
			// Both callbacks try the queued join reward; GoToAllianceScreen also opens the
			// alliance screen afterwards.
			DialogParameters parameters = new DialogParameters().Set(GoToAllianceScreen, ShowQueuedOneTimeRewardDialog, null);
			EventsManager.SendEvent(new OpenDialog().Set(JoinedAllianceDialog.AssetName, parameters));
		}
		public void ShowAllianceCreatedDialog(Com.Elroria.Millennium.Protobuf.Alliance.Alliance alliance)
		{
			// show dialog with text
			string createdAllianceDescription = GenericNameTag.Text(alliance.AllianceTag, alliance.AllianceName);
			// The description is built in two steps: GenericNameTag combines tag and name, then
			// _createdAllianceDialogDescription wraps that text. The title stays empty, and the
			// dialog's callback goes to the alliance screen.
			DialogParameters parameter = new DialogWithDynamicLabelParameters(
				_createdAllianceDialogDescription.Text(createdAllianceDescription), 
				string.Empty, 
				GoToAllianceScreen, 
				null, null);
			EventsManager.SendEvent(new OpenDialog().Set(AllianceCreatedConfirmationDialog.AssetName, parameter));
		}

		void GoToAllianceScreen()
		{
			// Reached from both the join and the created dialogs, so each path asks for the
			// delayed join reward before requesting the alliance screen.
			ShowQueuedOneTimeRewardDialog();
			var parameter = new OpenScreen().Set(AllianceScreen.AssetName);
			EventsManager.SendEvent(parameter);
		}

		void ShowQueuedOneTimeRewardDialog()
		{
			Systems.Get<OneTimeRewardSystem>().TryShowingDelayedOneTimeRewardDialog(AllianceJoinRewardRule.Id);
		}

		public void OpenPublicAllianceScreen(long allianceId)
		{
			// Resolves the screen name through the helper registered on AllianceSystem rather than
			// this instance, and passes the alliance id to the public profile screen.
			string screenToOpen = Systems.Get<AllianceSystem>().AllianceHelper.GetAllianceManageScreenCategoryNameByType(ManageAllianceScreenCategoryType.ViewPublicProfile);
			AlliancePublicProfileScreen.AlliancePublicProfileScreenParameters parameter = new AlliancePublicProfileScreen.AlliancePublicProfileScreenParameters(allianceId);
			var openScreen = new OpenScreen().Set(screenToOpen, parameter);
			EventsManager.SendEvent(openScreen);
		}


		public void OpenLeftAllianceDialog()
		{
			DialogParameters parameters = new DialogParameters(delegate { }, null, null);
			EventsManager.SendEvent(new OpenDialog().Set(LeftAllianceDialog.AssetName, parameters));
		}

		public void OpenCreateAllianceErrorDialog(ErrorCodes errorCode)
		{
			// Description and title are resolved independently, so one may come from the
			// configured list while the other comes from the affix fallback.
			ErrorCodeLocalization descriptionError = _errorCodeCreateAllianceDescLocas.Find((temp) => temp.ErrorCode == errorCode);
			ErrorCodeLocalization titleError = _errorCodeCreateAllianceTitleLocas.Find((temp) => temp.ErrorCode == errorCode);

			//use default
			string desription = descriptionError != null ? descriptionError.LocKey.Key 
				: Systems.Get<IAffixesHolder>().Affixes.Description.Format(errorCode);
			string title = titleError != null ? titleError.LocKey.Key
				: Systems.Get<IAffixesHolder>().Affixes.Title.Format(errorCode);

			// A matching entry supplies its LocKey.Key string; a missing one is replaced by the
			// error code formatted through the Description or Title affix.
			DialogWithDynamicLabelParameters parameters = new DialogWithDynamicLabelParameters(desription, title, delegate { }, null, null);
			EventsManager.SendEvent(new OpenDialog().Set(_errorDialog.AssetName, parameters));
		}
	}
}
