/*
 * Builds a slide-out list with one InfoBoxParameters entry for each player march, plus a toggle
 * button labeled with the march count against the maximum march slots. The button's colour flashes
 * while any march has interceptions. Opening and closing are driven by ShowList from the model or
 * by SetListState, and the animation component moves the panel to an x target derived from the
 * container's width. March, region and scene events rebuild the parameters. The actual respawn of
 * the list entries runs through UpdateListData, which an update handler keeps calling and which
 * throttles the respawn and defers it while the list is hidden.
 */
using System;
using System.Collections.Generic;
using PELSALIA.MoonshotsShared;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millenium.WorldMap.Widgets;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
public class MarchManagerScreenEdgeWidget : Widget<ScreenEdgeContainerParameters>
{

    [SerializeField, SlotConstrain(typeof(BasicToggleButtonWidget))]
    protected BasicToggleButtonSlotContent ToggleButton;

    [SerializeField, SlotConstrain(typeof(EntryList))]
    protected EntryListSlotContent _itemList;
    [SerializeField] private LocalizationKey _proportionalValueKey;

    private WidgetAnimationComponent _animComp;

    /// <summary>
    /// Local copy of Model.ShowList. SetListState also changes it directly, and UpdateListData
    /// reads it to defer respawns while the list is hidden.
    /// </summary>
    private bool _showingList;
    private bool _hasIncomingAttacks;

    private MarchSystem _marchSystem;
    private AccountSystem _accountSystem;

    /// <summary>
    /// Marks a pending respawn of the list; UpdateListData clears it once the spawn has happened.
    /// </summary>
    private bool _listUpdateData;
    /// <summary>
    /// Minimum gap, in TimestampUtil.CurrentTime units, between two list respawns.
    /// </summary>
    private const float UPDATE_FREQUENCY = 0.1f;
    private UpdateHandler _updateHandler;
    private double _previouslistUpdateTimestamp;

    protected override void Awake()
    {
        _marchSystem = Systems.Get<MarchSystem>();
        _accountSystem = Systems.Get<AccountSystem>();
        _animComp = GetComponent<WidgetAnimationComponent>();

        // The handler calls UpdateListData repeatedly between AddListeners and RemoveListeners,
        // which lets a throttled or deferred respawn run later.
        _updateHandler = this.CreateUpdateHandler(UpdateListData);

        base.Awake();
    }

    protected override IPromise InitializeData()
    {
        _showingList = Model.ShowList;

        UpdateListParams();

        ToggleButton.Parameters.Action = Model.ToggleButtonAction;

        return Promise.All(
            SpawnContentInLayout(_itemList, _itemList.Parameters),
            SpawnContentInLayout(ToggleButton, ToggleButton.Parameters));
    }

    public override void OnInitialized()
    {
        UpdateAlertAnimation();
        base.OnInitialized();
    }

    protected override void AddListeners()
    {
        _updateHandler.StartUpdate();

        this.Listeners()
            .Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent)
            .Add<RegionSegmentUpdatedEvent>(OnRegionSegmentUpdatedEvent)
            .Add<ScenesLoadedEvent>(OnScenesLoadedEvent)
            .Add<StatsUpdatedEvent>((StatsUpdatedEvent _) => UpdateToggleButtonText());
    }

    protected override void RemoveListeners()
    {
        _updateHandler.StopUpdate();
        this.Listeners().RemoveAll();
    }

    public override void Dispose()
    {
        ToggleButton.Parameters.StartingValue = false;
        base.Dispose();
    }

    protected override IPromise OnDataChanged()
    {
        _showingList = Model.ShowList;

        // Keeps the toggle's visual state in line with ShowList when the change came from outside
        // the button.
        ToggleButton.As<BasicToggleButtonWidget>().CurrentValue = _showingList;

        UpdateListVisible(_showingList);
        SetupListAnimation();

        return base.OnDataChanged();
    }

    public void SetMovingObject(Transform newObject)
    {
        Model.MovingObject = newObject;
        _animComp.ObjectToMove = Model.MovingObject;
    }

    /// <summary>
    /// With instant set, the panel jumps straight to its target; otherwise it animates there.
    /// </summary>
    public void SetListState(bool showing, bool instant)
    {
        _showingList = showing;
        UpdateListVisible(_showingList);

        if (instant)
        {
            _animComp.InstantMoveToTarget(GetCurrentTarget());
        }
        else
        {
            SetupListAnimation();
        }
    }

    private void SetupListAnimation()
    {
        _animComp.SetTargetAndStart(GetCurrentTarget());
    }

    private Vector3 GetCurrentTarget()
    {
        float listWidth = Model.ContainerObject.GetComponent<RectTransform>().sizeDelta.x;
        // For example, a container 320 wide gives an x target of -320 while the list is shown and
        // 0 while it is hidden; y and z stay where they are.
        float xTarget = _showingList ? -listWidth : 0f;
        return new Vector3(xTarget, Model.MovingObject.localPosition.y, Model.MovingObject.localPosition.z);
    }

    private void UpdateListParams()
    {
        // Cleared first so that the OR below reflects only the current marches.
        _hasIncomingAttacks = false;

        var dataList = new List<object>();
        var marches = _marchSystem.GetPlayerMarches();
        for (int i = 0; i < marches.Count; i++)
        {
            var march = marches[i];
            var infoBoxParameters = new InfoBoxParameters().Set(march, _marchSystem.GetMarchPosition(march));
            dataList.Add(infoBoxParameters);

            _hasIncomingAttacks |= _marchSystem.CountMarchInterceptions(march) > 0;
        }

        _itemList.Parameters.EntriesParameters = dataList;

        // For example, 3 marches and 5 slots pass 3 and 5 into the proportional key.
        ToggleButton.Parameters.LocalizedText = _proportionalValueKey.Text(dataList.Count, _marchSystem.MarchHelper.GetMaxMarchSlots());
    }

    protected virtual void UpdateAlertAnimation()
    {
        var toggleButtonWidget = ToggleButton.As<BasicToggleButtonWidget>();
        GraphicColorTweener colorTweener = toggleButtonWidget != null ? toggleButtonWidget.GetComponent<GraphicColorTweener>() : null;
        if (colorTweener != null)
        {
            if (_hasIncomingAttacks)
            {
                // Play is started only when the tween is idle, so repeated refreshes do not
                // restart it.
                if (!colorTweener.IsPlaying)
                {
                    colorTweener.Play(null);
                }
            }
            else if (colorTweener.IsPlaying)
            {
                colorTweener.Stop();
                // Restores the starting colour so the button does not stay frozen mid-flash.
                colorTweener.Graphic.color = colorTweener.InitialState.Color.Value;
            }
        }
    }

    private bool DidTargetPlayer(long marchId, Dictionary<long, Com.Elroria.Millennium.Protobuf.Marches.March> oldMarches)
    {
        Com.Elroria.Millennium.Protobuf.Marches.March march = oldMarches[marchId];
        return march != null && march.TargetPlayerId == _accountSystem.PlayerId;
    }

    private void OnMarchesUpdatedEvent(MarchesUpdatedEvent data)
    {
        // Refreshes when the player's own marches changed, when an updated march targets the
        // player now or did before (looked up in OldMarches), or when a removed march had targeted
        // the player.
        if (data.PlayerMarchesUpdated ||
            data.UpdatedMarches.Exists(march => march.March.TargetPlayerId == _accountSystem.PlayerId || DidTargetPlayer(march.March.MarchData.Id, data.OldMarches)) ||
            data.RemovedMarches.Exists(march => DidTargetPlayer(march.MarchId, data.OldMarches)))
        {
            UpdateList();
        }
    }

    private void OnScenesLoadedEvent(ScenesLoadedEvent eventData)
    {
        UpdateList();
    }

    private void OnRegionSegmentUpdatedEvent(RegionSegmentUpdatedEvent eventData)
    {
        if (eventData != null)
        {
            var marches = _marchSystem.GetPlayerMarches();
            for (int i = 0; i < marches.Count; i++)
            {
                if (marches[i].StationedData != null)
                {
                    WorldMapCoordinates coordinates = (WorldMapCoordinates)marches[i].StationedData.CurrentPosition;
                    // A stationed march whose position matches an added or updated world object
                    // needs its info box refreshed.
                    if (eventData.AddedOrUpdatedObjects.Exists(worldMapObject =>
                        (WorldMapCoordinates)worldMapObject.Position == coordinates))
                    {
                        UpdateList();
                        // A single matching march is enough; the loop stops so the list is rebuilt
                        // once.
                        break;
                    }
                }
            }
        }
    }

    private void UpdateList()
    {
        // The old entries are disposed before the parameters are rebuilt and respawned.
        _itemList.Dispose();

        UpdateListParams();
        UpdateAlertAnimation();

        _listUpdateData = true;
        // The flag is set before the call, so if the throttle or a hidden list blocks the spawn
        // now, the update handler performs it later.
        UpdateListData();

        UpdateListVisible(_showingList);

        UpdateToggleButtonText();
    }

    private void UpdateListVisible(bool visible)
    {
        // As may return null, for example before the list has spawned, so visibility is set only
        // when the list exists.
        var listEntry = _itemList.As<EntryList>();
        if (listEntry != null)
        {
            listEntry.Visible = visible;
        }
    }

    private void UpdateListData()
    {
        // For example, with a previous spawn at 10.00 a call at 10.05 is skipped and one at 10.11
        // spawns, as long as a respawn is pending and the list is shown.
        if (_listUpdateData && _showingList && TimestampUtil.CurrentTime > _previouslistUpdateTimestamp + UPDATE_FREQUENCY)
        {
            _listUpdateData = false;
            _previouslistUpdateTimestamp = TimestampUtil.CurrentTime;
            SpawnContentInLayout(_itemList, _itemList.Parameters);
        }
    }

    private void UpdateToggleButtonText()
    {
        // Counts the entries built by UpdateListParams rather than querying MarchSystem again, so
        // the label matches what the list holds.
        int marchCount = _itemList.Parameters.EntriesParameters.Count;
        int maxMarchSlots = _marchSystem.MarchHelper.GetMaxMarchSlots();
        ToggleButton.As<BasicToggleButtonWidget>().SetText(_proportionalValueKey.Text(marchCount, maxMarchSlots));
    }

    public bool IsShowingList()
    {
        return _showingList;
    }
}
}
