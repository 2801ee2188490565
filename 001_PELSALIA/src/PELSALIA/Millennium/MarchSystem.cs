using System;
using System.Collections.Generic;

using Com.Elroria.Millennium.Protobuf.Marches;

using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  /// <summary>
  /// System responsible for synchronising marches with the server.
  /// Allows for looking up and iterating through marches that were issued by the player.
  /// </summary>
  public class MarchSystem : UnityEngine.MonoBehaviour, ISystem
  {
	#region Constants
	/// <summary>Period in seconds between updating all marches.</summary>
	private const float UPDATE_FREQUENCY = 1.0f;

	/// <summary>Comparison result for march sorting. First given march is less than second one.</summary>
	private const int FIRST_IS_LOWER = -1;

	/// <summary>Comparison result for march sorting. First given march is greater than second one.</summary>
	private const int FIRST_IS_HIGHER = 1;

	/// <summary>Comparison result for march sorting. Given marches are equal</summary>
	private const int ARE_EQUAL = 0;
	#endregion

	#region Variables 
	/// <summary>Stores march attributes. They are immutable constants so we only need a single instance for them.</summary>
	public MarchAttributesDictionary MarchAttributes;

	/// <summary>Update handler that takes care of update frequency for the system.</summary>
	private UpdateHandler _updateHandler;

	/// <summary>Saved world map system reference for faster access.</summary>
	private WorldMapSystem _worldMapSystem;

	/// <summary>List of marches that will be reported to the server for timeout.</summary>
	private readonly List<RemovedMarch> _timeoutMarches = new List<RemovedMarch>();

	/// <summary>Flag used to know if and event to inform of the removal of player marches should be sent.</summary>
	private bool _shouldTimeoutPlayerMarches = false;

	/// <summary>Flag used to know if to run the marches update function.</summary>
	private bool _shouldPauseUpdates = false;
	#endregion

	#region Properties
	/// <summary>All known marches, keyed by march id.</summary>
	public Dictionary<long, MarchModel> MarchDictionary { get; private set; }

	/// <summary>Helper object. Contains UI specific things like getting names and icons.</summary>
	public MarchHelper MarchHelper { get; private set; }

	/// <summary>Helper object for setting up marches.</summary>
	public MarchSetupHelper MarchSetupHelper { get; private set; }

	/// <summary>Helper object. Contains UI specific things like getting localized names and icons.</summary>
	public MarchLocalizationHelper MarchLocalizationHelper { get; private set; }

	/// <summary>Helper object. Builds data for march info boxes.</summary>
	public MarchInfoBoxHelper MarchInfoBoxHelper { get; private set; }

	/// <summary>Helper object. Contains helpers relating to marches moving across the map.</summary>
	public MarchMovementHelper MarchMovementHelper { get; private set; }

	/// <summary>Helper object. Uses Polybattle API for battle calculations.</summary>
	public BattleTracker BattleTracker { get; private set; }

	/// <summary>Object handling the pushing of marches to the march monitors.</summary>
	public IMarchDisplayManager MarchDisplayManager { get; private set; }
	#endregion

	#region Game Lifecycle
	/// <summary>
	/// Called when our system is (de)activated.
	/// Register event listeners etc in here.
	/// </summary>
	public void AwakeSystem()
	{
	  // prepare march dictionary
	  MarchDictionary = new Dictionary<long, MarchModel>();

	  // create update handler used to decrease the period for updating troops.
	  _updateHandler = this.CreateUpdateHandler(UpdateMarches, UPDATE_FREQUENCY);
	  // Ticks every UPDATE_FREQUENCY seconds instead of every frame.
	  _updateHandler.StartUpdate();

	  // register event handlers
	  this.Listeners()
		.Add<ConnectionLostEvent>(OnConnectionLostEvent)
		// Each login asks for the player's marches, which the connection's loss dropped.
		.Add<LoginSuccessEvent>(data => { EventsManager.SendEvent(new GetPlayerMarchesEvent()); })
		.Add<PauseMarchesUpdateEvent>(OnPauseMarchesUpdateEvent)
		.Add<ServerUpdateMarchesEvent>(data => { UpdateMarches(data.Marches); })
		.Add<ServerReplaceMarchesEvent>(data => { ReplaceMarches(data.Marches); })
		.Add<ServerUpdateRegionSegmentMarchesEvent>(data => { UpdateRegionSegmentMarches(data.Marches); })
		.Add<ServerUpdatePlayerMarchesEvent>(data => { UpdatePlayerMarches(data.Marches, data.IncomingMarches, data.DefendingBaseMarches); })
		.Add<ServerUpdateRallyMarchesEvent>(data => { UpdateRallyMarches(data.Marches, data.IncomingMarches); })
		.Add<ServerUpdateMarchesNoticeEvent>(data => { UpdateMarchesNotice(data.AddedOrUpdatedMarches, data.RemovedMarches); })
		.Add<ServerAddMarchEvent>(data => { AddMarch(data.March, data.Reason); });
	}

	private void OnConnectionLostEvent(ConnectionLostEvent eventData)
	{
	  // On disconnect everything is dropped and unpausing is forced, without any
	  // MarchesUpdatedEvent. Listeners are not told which marches vanished.
	  _shouldPauseUpdates = false;
	  _timeoutMarches.Clear();
	  MarchDictionary.Clear();
	}

	private void OnPauseMarchesUpdateEvent(PauseMarchesUpdateEvent eventData)
	{
	  _shouldPauseUpdates = eventData.Pause;
	}

	public void PostAwakeSystem()
	{
	  // GetMarchPosition depends on this reference, so positions must not be queried before
	  // PostAwakeSystem has run.
	  _worldMapSystem = Systems.Get<WorldMapSystem>();
	}

	/// <summary>
	/// Called when an object is destroyed.
	/// Remove Update handlers and event listeners created in AwakeSystem in here.
	/// </summary>
	private void OnDestroy()
	{
	  _updateHandler.StopUpdate();
	  this.Listeners().RemoveAll();
	}

	private long GetPlayerId()
	{
	  return Systems.Get<AccountSystem>().PlayerId;
	}
	#endregion

	#region Event Functions
	/// <summary>
	/// Sets indata as march helper. Should not be used by anyone but the march module.
	/// </summary>
	/// <param name="marchHelper">Instance of MarchHelper.</param>
	public void SetHelper(MarchHelper marchHelper)
	{
	  MarchHelper = marchHelper;
	}

	/// <summary>
	/// Sets indata as march setup helper. Should not be used by anyone but the march module.
	/// </summary>
	/// <param name="marchSetupHelper">Instance of MarchSetupHelper.</param>
	public void SetHelper(MarchSetupHelper marchSetupHelper)
	{
	  MarchSetupHelper = marchSetupHelper;
	}

	/// <summary>
	/// Sets indata as march localization helper. Should not be used by anyone but the march module.
	/// </summary>
	/// <param name="marchLocalizationHelper">Instance of MarchLocalizationHelper.</param>
	public void SetHelper(MarchLocalizationHelper marchLocalizationHelper)
	{
	  MarchLocalizationHelper = marchLocalizationHelper;
	}

	/// <summary>
	/// Sets indata as march info box helper. Should not be used by anyone but the march module.
	/// </summary>
	/// <param name="marchInfoBoxHelper">Instance of MarchInfoBoxHelper.</param>
	public void SetHelper(MarchInfoBoxHelper marchInfoBoxHelper)
	{
	  MarchInfoBoxHelper = marchInfoBoxHelper;
	}

	/// <summary>
	/// Sets indata as march movement helper. Should not be used by anyone but the march module.
	/// </summary>
	/// <param name="marchMovementHelper">Instance of MarchMovementHelper.</param>
	public void SetHelper(MarchMovementHelper marchMovementHelper)
	{
	  MarchMovementHelper = marchMovementHelper;
	}

	/// <summary>
	/// Sets indata as battle tracker helper. Should not be used by anyone but the march module.
	/// </summary>
	/// <param name="battleTracker">Instance of BattleTracker.</param>
	public void SetHelper(BattleTracker battleTracker)
	{
	  BattleTracker = battleTracker;
	}

	public void SetDisplayManager(IMarchDisplayManager marchDisplayManager)
	{
	  MarchDisplayManager = marchDisplayManager;
	}
	#endregion

	#region Update
	/// <summary>
	/// Function to call to update marches.
	/// </summary>
	private void UpdateMarches()
	{
	  // While paused, elapsed times are not refreshed and no march times out. They are caught up
	  // on the first tick after unpausing.
	  if (_shouldPauseUpdates)
	  {
		return;
	  }

	  foreach (MarchModel marchmodel in MarchDictionary.Values)
	  {
		// The time is read per march, so marches late in a long enumeration are compared against a
		// slightly later time.
		double currentTimestamp = TimestampUtil.CurrentTime;
		DurationData durationData = marchmodel.March.DurationData;
		if (durationData != null)
		{
		  // Recalculate the elapsed time from the march's end timestamp.
		  double secondsRemaining = marchmodel.EndTimestamp - currentTimestamp;
		  // Elapsed time is rebuilt from the stored end timestamp each tick. For example, a
		  // duration of 600, an end timestamp of 1000 and a current time of 900 leave 100
		  // remaining, so SecondsSinceStart becomes 500.
		  durationData.SecondsSinceStart = (long)(durationData.SecondsDuration - secondsRemaining);

		  // Timeout the march if the current timestamp has passed the timeout timestamp.
		  if (currentTimestamp >= marchmodel.TimeoutTimestamp)
		  {
			var timeoutMarch = new RemovedMarch { MarchId = marchmodel.March.MarchData.Id, Reason = MarchRemovalReason.Completed };
			_timeoutMarches.Add(timeoutMarch);
			// OR-ing keeps the flag true once any timed-out march belongs to the player.
			_shouldTimeoutPlayerMarches |= marchmodel.IsPlayerMarch;
		  }
		}
	  }

	  // Timed-out marches are only collected while enumerating MarchDictionary and removed
	  // afterwards, because removing entries inside the foreach would invalidate the enumerator.
	  if (_timeoutMarches.Count > 0)
	  {
		var oldMarches = new Dictionary<long, March>();
		// Clear old marches.
		for (int i = 0; i < _timeoutMarches.Count; i++)
		{
		  var marchId = _timeoutMarches[i].MarchId;
		  MarchModel model;
		  MarchDictionary.TryGetValue(marchId, out model);
		  oldMarches[marchId] = model != null ? model.March : null;
		  MarchDictionary.Remove(marchId);
		}

		// The event receives _timeoutMarches itself, not a copy. It is cleared right after
		// sending, so anything holding that list afterwards sees it empty.
		EventsManager.SendEvent(new MarchesUpdatedEvent().Set(new List<UpdatedMarch>(), _timeoutMarches, oldMarches, _shouldTimeoutPlayerMarches));

		_timeoutMarches.Clear();
		_shouldTimeoutPlayerMarches = false;
	  }
	}
	#endregion

	#region Marches - Server Managed
	private MarchesUpdatedEvent UpdateMarches(IList<March> marches, Func<March, bool> removeFunc)
	{
	  MarchesUpdatedEvent updateEvent = new MarchesUpdatedEvent().Set(
		  new List<UpdatedMarch>(),
		  new List<RemovedMarch>(),
		  new Dictionary<long, March>(),
		  false);
	  UpdateMarches(marches, removeFunc, updateEvent);
	  return updateEvent;
	}

	/// <summary>
	/// Builds a fresh dictionary instead of editing MarchDictionary in place, so the loop over the
	/// old values below can decide what survives. Every given march ends up in the result. A stored
	/// march missing from the given list is dropped only when removeFunc returns true for it,
	/// otherwise it is carried over untouched. With a null removeFunc nothing is ever removed.
	/// </summary>
	private void UpdateMarches(IList<March> marches, Func<March, bool> removeFunc, MarchesUpdatedEvent updateEvent)
	{
	  var dictionary = new Dictionary<long, MarchModel>();

	  for (int i = 0; i < marches.Count; i++)
	  {
		long marchId = marches[i].MarchData.Id;
		// Read before UpdateMarch, because SetMarch overwrites the stored model and the event must
		// carry the previous state, or null for a new march.
		March oldMarch = GetMarch(marchId);

		if (UpdateMarch(marches[i]))
		{
		  updateEvent.UpdatedMarches.Add(new UpdatedMarch { March = marches[i], Reason = MarchUpdateReason.MarchUpdated });
		  updateEvent.PlayerMarchesUpdated |= IsPlayerMarch(marches[i]);

		  updateEvent.OldMarches[marchId] = oldMarch;
		}

		// We want to add all the marches regardless of if it is changed or not so that the loop below defines which ones are removed.
		dictionary[marchId] = GetMarchModel(marchId);
	  }

	  // Add all marches that are not part of the given marches but should be kept.
	  foreach (MarchModel march in MarchDictionary.Values)
	  {
		long marchId = march.March.MarchData.Id;

		// See if the old battle exists in the new dictionary, what we do if it does not depends on if we are part of a update or not.
		if (!dictionary.ContainsKey(marchId))
		{
		  // If we're part of a update that include removal of marches, check if this march should be removed or added without updating it.
		  if (removeFunc != null && removeFunc(march.March))
		  {
			// Report the marches to be removed
			updateEvent.RemovedMarches.Add(new RemovedMarch { MarchId = marchId });
			updateEvent.PlayerMarchesUpdated |= march.IsPlayerMarch;
			updateEvent.OldMarches[marchId] = march.March;
		  }
		  else
		  {
			// Add the result back so that the battle is not removed.
			dictionary[marchId] = march;
		  }
		}
	  }

	  // Update dictionary.
	  MarchDictionary = dictionary;
	}

	/// <summary>
	/// Stores march.
	/// </summary>
	/// <param name="march">The march model for the updated (or added) march</param>
	private void SetMarch(March march)
	{
	  MarchModel model = new MarchModel(march)
	  {
		Segments = MarchMovementHelper.GetMarchSegments(march),
		IsPlayerMarch = IsPlayerMarch(march)
	  };
	  MarchDictionary[march.MarchData.Id] = model;
	}

	/// <summary>
	/// Returns true if it was the model that was used.
	/// </summary>
	private bool UpdateMarch(March march)
	{
	  MarchModel model = GetMarchModel(march.MarchData.Id);

	  // We should update any battle that either doesn't exist locally 
	  // or which version is higher than the one currently stored locally.
	  // Also if the marches have the same version but either the invalid local marche's actual march doesn't have private data but the new one does,
	  // or if the local march doesn't have private data but the updated march does, only then will we update it.
	  if (model == null
		  || (model.March.Version < march.Version && (model.March.Status != march.Status || model.March.TargetPlayerId != march.TargetPlayerId))
		  || (model.March.Version < march.Version && (model.March.MarchData.PrivateData == null || march.MarchData.PrivateData != null))
		  || (model.March.Version == march.Version && model.March.MarchData.PrivateData == null && march.MarchData.PrivateData != null))
	  {
		SetMarch(march);
		return true;
	  }
	  else
	  {
		return false;
	  }
	}

	private void SendUpdateEvent(MarchesUpdatedEvent update)
	{
	  // Suppresses empty notifications when nothing was added, changed or removed.
	  if (update.UpdatedMarches.Count > 0 || update.RemovedMarches.Count > 0)
	  {
		EventsManager.SendEvent(update);
	  }
	}

	public void UpdateMarches(List<March> marches)
	{
	  SendUpdateEvent(UpdateMarches(marches, null));
	}

	public void ReplaceMarches(List<March> marches)
	{
	  MarchesUpdatedEvent updateEvent = new MarchesUpdatedEvent().Set(
		  new List<UpdatedMarch>(),
		  new List<RemovedMarch>(),
		  new Dictionary<long, March>(),
		  false);
	  for (int i = 0; i < marches.Count; i++)
	  {
		long marchId = marches[i].MarchData.Id;
		March oldMarch = GetMarch(marchId);

		// No version check happens here. Every given march overwrites the stored one and is
		// reported as updated, and stored marches absent from the list are kept.
		updateEvent.UpdatedMarches.Add(new UpdatedMarch { March = marches[i], Reason = MarchUpdateReason.MarchUpdated });
		updateEvent.PlayerMarchesUpdated |= IsPlayerMarch(marches[i]);

		updateEvent.OldMarches[marchId] = oldMarch;

		SetMarch(marches[i]);
	  }

	  SendUpdateEvent(updateEvent);
	}

	public void UpdateRegionSegmentMarches(List<March> marches)
	{
	  SendUpdateEvent(UpdateMarches(marches, (march) =>
	  {
		// Only marches that neither involve the player nor target the player are dropped when
		// absent from the segment list. The player's own and inbound marches stay even when
		// outside the segment.
		return !IsPlayerMarch(march) && !(march.TargetPlayerId == GetPlayerId());
	  }));
	}

	public void UpdatePlayerMarches(List<March> marches, List<March> incomingMarches, List<March> defendingBaseMarches)
	{
	  // Only player marches missing from the main list are removed. Incoming and defending-base
	  // lists only add or update, and all three share one event, so listeners get a single
	  // notification.
	  MarchesUpdatedEvent updateEvent = UpdateMarches(marches, IsPlayerMarch);
	  UpdateMarches(incomingMarches, null, updateEvent);
	  UpdateMarches(defendingBaseMarches, null, updateEvent);
	  SendUpdateEvent(updateEvent);
	}

	public void UpdateRallyMarches(List<March> marches, List<March> incomingMarches)
	{
	  MarchesUpdatedEvent updateEvent = UpdateMarches(marches, null);
	  UpdateMarches(incomingMarches, null, updateEvent);
	  SendUpdateEvent(updateEvent);
	}

	public void UpdateMarchesNotice(List<UpdatedMarch> addedOrUpdatedMarches, List<RemovedMarch> removedMarches)
	{
	  MarchesUpdatedEvent updateEvent = new MarchesUpdatedEvent().Set(
		  new List<UpdatedMarch>(),
		  new List<RemovedMarch>(),
		  new Dictionary<long, March>(),
		  false);

	  for (int i = 0; i < addedOrUpdatedMarches.Count; i++)
	  {
		long marchId = addedOrUpdatedMarches[i].March.MarchData.Id;
		March oldMarch = GetMarch(marchId);

		if (UpdateMarch(addedOrUpdatedMarches[i].March))
		{
		  updateEvent.UpdatedMarches.Add(addedOrUpdatedMarches[i]);

		  updateEvent.PlayerMarchesUpdated |= (IsPlayerMarch(addedOrUpdatedMarches[i].March));

		  updateEvent.OldMarches[marchId] = oldMarch;
		}
	  }

	  for (int i = 0; i < removedMarches.Count; i++)
	  {
		long marchId = removedMarches[i].MarchId;
		if (MarchDictionary.ContainsKey(marchId))
		{
		  // Check the model only while no player march was found yet, for faster performance.
		  if (!updateEvent.PlayerMarchesUpdated)
		  {
			MarchModel model = GetMarchModel(marchId);
			updateEvent.PlayerMarchesUpdated = model != null && model.IsPlayerMarch;
		  }

		  updateEvent.RemovedMarches.Add(removedMarches[i]);
		  // The old march is captured before Remove, because afterwards GetMarch returns null.
		  updateEvent.OldMarches[marchId] = GetMarch(marchId);

		  MarchDictionary.Remove(marchId);
		}
	  }

	  SendUpdateEvent(updateEvent);
	}
	#endregion

	#region Marches - Helper Functions
	public void AddMarch(March march, MarchUpdateReason reason = MarchUpdateReason.MarchUpdated)
	{
	  // Captured before UpdateMarch so the event carries the previous state, or null for a new
	  // march.
	  var oldMarch = GetMarch(march.MarchData.Id);
	  if (UpdateMarch(march))
	  {
		var marchData = new UpdatedMarch { March = march, Reason = reason };
		EventsManager.SendEvent(new MarchesUpdatedEvent().Set(
			new List<UpdatedMarch> { marchData },
			new List<RemovedMarch>(),
			new Dictionary<long, March>() { { march.MarchData.Id, oldMarch } },
			IsPlayerMarch(march)));
	  }
	}

	public void RemoveMarch(long marchId, MarchRemovalReason reason = MarchRemovalReason.Completed)
	{
	  var oldMarch = GetMarch(marchId);
	  // Unknown ids are ignored and no event is sent.
	  if (oldMarch != null)
	  {
		var marchData = new RemovedMarch { MarchId = marchId, Reason = reason };
		EventsManager.SendEvent(new MarchesUpdatedEvent().Set(
			new List<UpdatedMarch>(),
			new List<RemovedMarch> { marchData },
			new Dictionary<long, March>() { { marchId, oldMarch } },
			IsPlayerMarch(oldMarch)));

		// The event is sent before the entry is removed, so listeners that run during SendEvent
		// can still look the march up.
		MarchDictionary.Remove(marchId);
	  }
	}

	public void RemoveMarches(List<long> removedMarches)
	{
	  MarchesUpdatedEvent updateEvent = new MarchesUpdatedEvent().Set(
		  new List<UpdatedMarch>(),
		  new List<RemovedMarch>(),
		  new Dictionary<long, March>(),
		  false);

	  for (int i = 0; i < removedMarches.Count; i++)
	  {
		long marchId = removedMarches[i];
		if (MarchDictionary.ContainsKey(marchId))
		{
		  // Check the model only while no player march was found yet, for faster performance.
		  if (!updateEvent.PlayerMarchesUpdated)
		  {
			MarchModel model = GetMarchModel(marchId);
			updateEvent.PlayerMarchesUpdated = model != null && model.IsPlayerMarch;
		  }

		  updateEvent.RemovedMarches.Add(new RemovedMarch { MarchId = removedMarches[i], Reason = MarchRemovalReason.Completed });
		  updateEvent.OldMarches[marchId] = GetMarch(marchId);

		  MarchDictionary.Remove(marchId);
		}
	  }

	  SendUpdateEvent(updateEvent);
	}

	public void RemoveAllMarches()
	{
	  // An empty list with a removal function that always returns true drops every stored march
	  // and reports each as removed.
	  SendUpdateEvent(UpdateMarches(new List<March>(), (march) => { return true; }));
	}

	/// <summary>
	/// Returns all player marches that match a specific criteria.
	/// </summary>
	/// <param name="matchingFunction">A function describing the match for a 'wanted' march.</param>
	/// <returns>List of marches.</returns>
	public List<March> GetMarchesThatMatch(Func<March, bool> matchingFunction)
	{
	  List<March> matchingMarches = new List<March>();

	  foreach (MarchModel march in MarchDictionary.Values)
	  {
		// A null matching function matches every march.
		if (matchingFunction == null || matchingFunction(march.March))
		{
		  matchingMarches.Add(march.March);
		}
	  }

	  return matchingMarches;
	}

	public int CountMarchesThatMatch(Func<March, bool> matchingFunction)
	{
	  int matchingMarches = 0;

	  foreach (MarchModel march in MarchDictionary.Values)
	  {
		if (matchingFunction == null || matchingFunction(march.March))
		{
		  matchingMarches++;
		}
	  }

	  return matchingMarches;
	}

	/// <summary>
	/// Returns all marches.
	/// </summary>
	public List<March> GetMarches()
	{
	  return GetMarchesThatMatch(null);
	}

	/// <summary>
	/// Returns all player marches.
	/// </summary>
	public List<March> GetPlayerMarches()
	{
	  return GetMarchesThatMatch(IsPlayerMarch);
	}

	/// <summary>
	/// Returns all player marches that are owned by self.
	/// </summary>
	public List<March> GetOwnMarches()
	{
	  return GetMarchesThatMatch(IsOwnMarch);
	}

	/// <summary>
	/// Returns all rallies.
	/// </summary>
	public List<March> GetRallies()
	{
	  return GetMarchesThatMatch(IsRally);
	}

	/// <summary>
	/// Returns all marches that belongs to the players base.
	/// </summary>
	public List<March> GetBaseDefenses()
	{
	  return GetMarchesThatMatch(IsBaseDefense);
	}

	/// <summary>
	/// Gets a specific march with given id or null if it wasn't found.
	/// </summary>
	public MarchModel GetMarchModel(long marchId)
	{
	  MarchModel march;
	  MarchDictionary.TryGetValue(marchId, out march);
	  return march;
	}

	/// <summary>
	/// Gets a specific march with given id or null if it wasn't found.
	/// </summary>
	public March GetMarch(long marchId)
	{
	  MarchModel march = GetMarchModel(marchId);
	  return march != null ? march.March : null;
	}

	public List<March> GetMarchInterceptions(March march)
	{
	  List<March> interceptions = new List<March>();
	  long allianceId = Systems.Get<AllianceSystem>().AllianceId;

	  foreach (MarchModel interceptingMarchModel in MarchDictionary.Values)
	  {
		bool isMarchIntercepting = IsMarchBeingIntercepted(march, interceptingMarchModel, allianceId);

		if (isMarchIntercepting)
		{
		  interceptions.Add(interceptingMarchModel.March);
		}
	  }

	  return interceptions;
	}

	public int CountMarchInterceptions(March march)
	{
	  int interceptions = 0;
	  long allianceId = Systems.Get<AllianceSystem>().AllianceId;

	  foreach (MarchModel interceptingMarchModel in MarchDictionary.Values)
	  {
		bool isMarchIntercepting = IsMarchBeingIntercepted(march, interceptingMarchModel, allianceId);

		if (isMarchIntercepting)
		{
		  interceptions++;
		}
	  }

	  return interceptions;
	}

	private bool IsMarchBeingIntercepted(March marchBeingTargeted, MarchModel maybeInterceptingMarch, long allianceId)
	{
	  bool wasTarget = maybeInterceptingMarch.March.TargetMarchId == marchBeingTargeted.MarchData.Id;
	  // A march stationed, gathering or arrived counts as targeted by any march heading to the
	  // same world map object.
	  bool wasStationedSameBase = IsMarchStationed(marchBeingTargeted) && (maybeInterceptingMarch.March.TargetWorldMapObjectId == marchBeingTargeted.TargetWorldMapObjectId);
	  // An alliance id of 0 never matches, so two marches without an alliance are not treated as
	  // allies.
	  bool supportingMarch = maybeInterceptingMarch.March.MarchData.PlayerId == GetPlayerId() ||
		(maybeInterceptingMarch.March.AllianceId != 0L && maybeInterceptingMarch.March.AllianceId == allianceId);
	  // Only non-friendly marches count as interceptions. Own and same-alliance marches never do.
	  bool wasAnAttack = !supportingMarch && (wasTarget || wasStationedSameBase);

	  return wasAnAttack;
	}

	public WorldMapCoordinates GetMarchPosition(long marchId)
	{
	  return GetMarchPosition(GetMarch(marchId));
	}

	public WorldMapCoordinates GetMarchPosition(March march)
	{
	  WorldMapCoordinates cord = null;

	  if (march != null)
	  {
		if (march.Status == MarchStatus.InTransport && march.MovementData != null && march.MovementData.Segment != null && march.MovementData.Segment.Count > 0)
		{
		  MarchModel model = GetMarchModel(march.MarchData.Id);
		  // The position comes from the stored model's segments, not from the given march
		  // instance.
		  var globalPosition = this.MarchMovementHelper.GetPosition(model.Segments);
		  cord = _worldMapSystem.GetCoordinatesFromGlobalPosition(globalPosition.x, globalPosition.z);
		}
		else if (march.Status == MarchStatus.Stationed || march.Status == MarchStatus.Gathering || march.Status == MarchStatus.Arrived || march.Status == MarchStatus.SettingUp)
		{
		  if (march.StationedData != null)
		  {
			cord = march.StationedData.CurrentPosition;
		  }
		  else
		  {
			cord = GetTargetPosition(march);
		  }
		}
		else
		{
		  cord = GetTargetPosition(march);
		}
	  }

	  return cord;
	}

	public WorldMapCoordinates GetTargetPosition(March march)
	{
	  WorldMapCoordinates cord = null;

	  if (march != null)
	  {
		if (march.Status == MarchStatus.InTransport && march.MovementData != null && march.MovementData.Segment != null && march.MovementData.Segment.Count > 0)
		{
		  // The last segment's target is the march's final destination.
		  Com.Elroria.Millennium.Protobuf.Worldmap.WorldMapFloatSegment segment = march.MovementData.Segment.Last();
		  cord = new WorldMapCoordinates(segment.RegionId, segment.Target.X, segment.Target.Y);
		}
		else if (march.Status == MarchStatus.Stationed || march.Status == MarchStatus.Gathering)
		{
		  if (march.StationedData != null)
		  {
			cord = march.StationedData.CurrentPosition;
		  }
		  else
		  {
			var worldMapObject = Systems.Get<WorldMapSystem>().GetObjectById(march.TargetWorldMapObjectId);
			if (worldMapObject != null)
			{
			  cord = worldMapObject.Position;
			}
		  }
		}
		else if (march.Status == MarchStatus.Arrived)
		{
		  var worldMapObject = Systems.Get<WorldMapSystem>().GetObjectById(march.TargetWorldMapObjectId);
		  if (worldMapObject != null)
		  {
			cord = worldMapObject.Position;
		  }
		}
	  }

	  return cord;
	}

	public bool IsMarchReturning(March march)
	{
	  // A march counts as returning when its target is its own owning base.
	  return march.TargetWorldMapObjectId == march.MarchData.OwningBaseId;
	}

	public bool IsMarchTargetable(March march)
	{
	  return march.CanBeIntercepted;
	}

	public bool IsMarchAggressive(MarchType marchType)
	{
	  return MarchAttributes[marchType].Aggressive;
	}

	public bool IsMarchAggressive(March march)
	{
	  return MarchAttributes[march.MarchData.Type].Aggressive;
	}

	public bool IsMarchStationed(March march)
	{
	  return march.Status == MarchStatus.Stationed || march.Status == MarchStatus.Gathering || march.Status == MarchStatus.Arrived;
	}

	public bool IsPlayerMarch(March march)
	{
	  // Joining someone else's rally also makes a march a player march.
	  return IsOwnMarch(march) || (march.RallyData != null && march.RallyData.Marches.FindIndex(rallyParticipant => { return rallyParticipant.PlayerId == GetPlayerId(); }) != -1);
	}

	public bool IsOwnMarch(March march)
	{
	  return march.MarchData.PlayerId == GetPlayerId();
	}

	public bool IsRally(March march)
	{
	  return MarchAttributes[march.MarchData.Type].Rally;
	}

	public bool IsRally(MarchType marchType)
	{
	  return MarchAttributes[marchType].Rally;
	}

	public bool IsBaseDefense(March march)
	{
	  return IsBaseDefense(march.MarchData.Type);
	}

	public bool IsBaseDefense(MarchType marchType)
	{
	  // Base defense is decided by a fixed pair of types, not by MarchAttributes.
	  return marchType == MarchType.IntelDefense || marchType == MarchType.ReinforcementDefense;
	}

	public bool IsDelivery(March march)
	{
	  return MarchAttributes[march.MarchData.Type].Delivery;
	}

	public bool IsDelivery(MarchType marchType)
	{
	  return MarchAttributes[marchType].Delivery;
	}

	public bool IsScout(March march)
	{
	  return MarchAttributes[march.MarchData.Type].Scout;
	}

	public bool IsScout(MarchType marchType)
	{
	  return MarchAttributes[marchType].Scout;
	}

	public bool HasInboundMarches()
	{
	  return CountMarchesThatMatch(march => march.TargetPlayerId == GetPlayerId()) > 0;
	}

	public double GetMarchSecondsUntilEnd(March march)
	{
	  // Without duration data the result is double.MaxValue.
	  double marchSecondsUntilEnd = double.MaxValue;

	  if (march.DurationData != null)
	  {
		marchSecondsUntilEnd = march.DurationData.SecondsDuration - march.DurationData.SecondsSinceStart;
	  }

	  return marchSecondsUntilEnd;
	}

	/// <summary>
	/// Compares two marches to decide an order for sorting.
	/// </summary>
	public int CompareMarchesForSorting(long marchId1, long marchId2)
	{
	  March march1 = GetMarch(marchId1);
	  March march2 = GetMarch(marchId2);

	  // This also covers two unknown ids, which compare equal. A single unknown id sorts after any
	  // known march.
	  if (march1 == march2)
	  {
		return ARE_EQUAL;
	  }
	  else if (march1 == null)
	  {
		return FIRST_IS_HIGHER;
	  }
	  else if (march2 == null)
	  {
		return FIRST_IS_LOWER;
	  }
	  else
	  {
		return CompareMarchesForSorting(march1, march2);
	  }
	}

	/// <summary>
	/// Compares two marches to decide an order for sorting.
	/// </summary>
	public int CompareMarchesForSorting(March march1, March march2)
	{
	  // Marches being intercepted is the most important factor for sorting
	  bool isMarch1Intercepted = (CountMarchInterceptions(march1) > 0);
	  bool isMarch2Intercepted = (CountMarchInterceptions(march2) > 0);
	  // Sort order: intercepted marches first, then non-returning ones, then earlier start, then
	  // lower id.
	  if (isMarch1Intercepted != isMarch2Intercepted)
	  {
		return isMarch1Intercepted ? FIRST_IS_LOWER : FIRST_IS_HIGHER;
	  }

	  bool isMarch1Returning = IsMarchReturning(march1);
	  bool isMarch2Returning = IsMarchReturning(march2);
	  if (isMarch1Returning != isMarch2Returning)
	  {
		return !isMarch1Returning ? FIRST_IS_LOWER : FIRST_IS_HIGHER;
	  }

	  MarchModel march1Model = GetMarchModel(march1.MarchData.Id);
	  MarchModel march2Model = GetMarchModel(march2.MarchData.Id);

	  // A missing model counts as start time 0, which places it before any stored march in this
	  // step.
	  double march1StartTime = (march1Model != null ? march1Model.StartTimestamp : 0.0);
	  double march2StartTime = (march2Model != null ? march2Model.StartTimestamp : 0.0);
	  // Approximately keeps nearly identical start times from deciding the order, and the final id
	  // comparison then makes the order total for distinct marches.
	  if (!march1StartTime.Approximately(march2StartTime))
	  {
		return march1StartTime.CompareTo(march2StartTime);
	  }

	  return march1.MarchData.Id.CompareTo(march2.MarchData.Id);
	}
	#endregion
  }
}
