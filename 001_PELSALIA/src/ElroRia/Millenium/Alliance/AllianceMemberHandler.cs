/*
 * Keeps a client-side roster of the player's own alliance, keyed by player id, in step with server
 * alliance events, and re-broadcasts each change as a client event. AddListeners and
 * RemoveListeners attach and detach handlers for seven server event types. Each handler edits
 * _allianceMembers first and then sends AllianceMembersUpdatedEvent or a more specific event, so
 * listeners read the roster after it has changed. Kick, rank and leadership handlers compare the
 * affected ids with the account's PlayerId. When the local player is affected, they update
 * AllianceSystem's current rank, clear the alliance, or show notifications and dialogs.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance.Widgets.ConfirmationDialogs;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;
using Com.Elroria.Millennium.Protobuf.Alliance;
using Com.Elroria.Millennium.Protobuf.Player;

namespace ElroRia.Millenium.Alliance
{
  public class AllianceMemberHandler : AllianceHandler
  {
    /// <summary>
    /// Roster keyed by Player.Id. Lists for other alliances are forwarded without being stored
    /// here. GetAllianceMembers hands out this instance itself, so callers see later changes.
    /// </summary>
    private Dictionary<long, AllianceMember> _allianceMembers = new Dictionary<long, AllianceMember>();

    public override void AddListeners()
    {
      base.AddListeners();
      EventsManager.AddListener<ServerAllianceLeadershipTransferedEvent>(new System.Action<ServerAllianceLeadershipTransferedEvent>(this.OnServerAllianceLeadershipTransferedEvent));
      EventsManager.AddListener<ServerAllianceMemberJoinedEvent>(new System.Action<ServerAllianceMemberJoinedEvent>(this.OnServerAllianceMemberJoinedEvent));
      EventsManager.AddListener<ServerAllianceMemberKickedEvent>(new System.Action<ServerAllianceMemberKickedEvent>(this.OnServerAllianceMemberKickedEvent));
      EventsManager.AddListener<ServerAllianceMemberLeftEvent>(new System.Action<ServerAllianceMemberLeftEvent>(this.OnServerAllianceMemberLeftEvent));
      EventsManager.AddListener<ServerAllianceMemberUpdatedEvent>(new System.Action<ServerAllianceMemberUpdatedEvent>(this.OnServerAllianceMemberUpdatedEvent));
      EventsManager.AddListener<ServerAllianceMembersUpdatedEvent>(new System.Action<ServerAllianceMembersUpdatedEvent>(this.OnServerAllianceMembersUpdatedEvent));
      EventsManager.AddListener<ServerAllianceUpdatedMemberKickedEvent>(new System.Action<ServerAllianceUpdatedMemberKickedEvent>(this.OnServerAllianceUpdatedMemberKickedEvent));
    }

    /// <summary>
    /// These delegates are new instances but compare equal to the ones added in AddListeners,
    /// because .NET delegate equality checks target and method.
    /// </summary>
    public override void RemoveListeners()
    {
      base.RemoveListeners();
      EventsManager.RemoveListener<ServerAllianceLeadershipTransferedEvent>(new System.Action<ServerAllianceLeadershipTransferedEvent>(this.OnServerAllianceLeadershipTransferedEvent));
      EventsManager.RemoveListener<ServerAllianceMemberJoinedEvent>(new System.Action<ServerAllianceMemberJoinedEvent>(this.OnServerAllianceMemberJoinedEvent));
      EventsManager.RemoveListener<ServerAllianceMemberKickedEvent>(new System.Action<ServerAllianceMemberKickedEvent>(this.OnServerAllianceMemberKickedEvent));
      EventsManager.RemoveListener<ServerAllianceMemberLeftEvent>(new System.Action<ServerAllianceMemberLeftEvent>(this.OnServerAllianceMemberLeftEvent));
      EventsManager.RemoveListener<ServerAllianceMemberUpdatedEvent>(new System.Action<ServerAllianceMemberUpdatedEvent>(this.OnServerAllianceMemberUpdatedEvent));
      EventsManager.RemoveListener<ServerAllianceMembersUpdatedEvent>(new System.Action<ServerAllianceMembersUpdatedEvent>(this.OnServerAllianceMembersUpdatedEvent));
      EventsManager.RemoveListener<ServerAllianceUpdatedMemberKickedEvent>(new System.Action<ServerAllianceUpdatedMemberKickedEvent>(this.OnServerAllianceUpdatedMemberKickedEvent));
    }

    private void OnServerAllianceMembersUpdatedEvent(ServerAllianceMembersUpdatedEvent eventData)
    {
      // An empty list changes nothing and sends no event.
      if (eventData.AllianceMembers.Count > 0)
      {
        // Only the first entry's AllianceId decides whose list this is. A match replaces the
        // roster and sends a null-payload event; any other alliance's list is passed along in the
        // event and the roster is left untouched.
        if (eventData.AllianceMembers[0].Player.AllianceId == AllianceSystem.AllianceId)
        {
          // Clearing before the refill drops members missing from the new list; if an id repeats,
          // the last entry wins.
          _allianceMembers.Clear();

          for (int index = 0; index < eventData.AllianceMembers.Count; ++index)
            _allianceMembers[eventData.AllianceMembers[index].Player.Id] = eventData.AllianceMembers[index];

          EventsManager.SendEvent<AllianceMembersUpdatedEvent>(null);
        }
        else
          EventsManager.SendEvent<AllianceMembersUpdatedEvent>(new AllianceMembersUpdatedEvent().Set(eventData.AllianceMembers));
      }
    }

    private void OnServerAllianceMemberJoinedEvent(ServerAllianceMemberJoinedEvent eventData)
    {
      // The indexer is used, so a repeated join for the same id overwrites the entry instead of
      // throwing.
      _allianceMembers[eventData.MemberJoined.Player.Id] = eventData.MemberJoined;
      // The joined player is removed from the recruitment list.
      AllianceSystem.AllianceRecruitmentHandler.RemoveRecruitById(eventData.MemberJoined.Player.Id);
      EventsManager.SendEvent<AllianceMembersUpdatedEvent>(null);
      EventsManager.SendEvent<AllianceMemberJoinedEvent>(null);
    }

    private void OnServerAllianceMemberLeftEvent(ServerAllianceMemberLeftEvent eventData)
    {
      // Removing an id that is not in the roster is a no-op, but the update event is still sent.
      _allianceMembers.Remove(eventData.MemberLeaved.Id);
      EventsManager.SendEvent<AllianceMembersUpdatedEvent>(null);
    }

    private void OnServerAllianceMemberUpdatedEvent(ServerAllianceMemberUpdatedEvent eventData)
    {
      AllianceMember updatedMember = eventData.UpdatedMember;

      AllianceMember allianceMember;
      // Only members already in the roster are replaced; an unknown id is not added, though the
      // event below still goes out.
      if (_allianceMembers.TryGetValue(updatedMember.Player.Id, out allianceMember))
      {
        // The stored icon is kept before the entry is overwritten, so a non-positive incoming icon
        // falls back to it: stored 7 with incoming 0 gives 7, while incoming 3 gives 3.
        int icon = allianceMember.Player.Icon;
        _allianceMembers[updatedMember.Player.Id] = updatedMember;
        _allianceMembers[updatedMember.Player.Id].Player.Icon = updatedMember.Player.Icon > 0 ? updatedMember.Player.Icon : icon;
        _allianceMembers[updatedMember.Player.Id].Player.Name = updatedMember.Player.Name;
      }

      long playerId = ElroRia.Moonshots.Shared.Systems.Get<AccountSystem>().PlayerId;

      // A positive RankWodId is treated as a rank change; otherwise only a possible leader rename
      // is checked.
      if (updatedMember.RankWodId > 0)
        UpdatedMemberPromoted(updatedMember.RankWodId, playerId == updatedMember.Player.Id);
      else
        CheckForAllianceLeaderNameChange(updatedMember.Player.Name, updatedMember.Player.Id);

      EventsManager.SendEvent<AllianceMemberUpdatedEvent>(new AllianceMemberUpdatedEvent().Set(updatedMember));
    }

    /// <summary>
    /// Acts only for the local player. It compares rank values from the rank handler, not ids: a
    /// higher value sends a promotion notice, and an equal or lower one sends a demotion notice.
    /// The current rank is read before it is overwritten on the last line.
    /// </summary>
    private void UpdatedMemberPromoted(int rankWodId, bool isSelf)
    {
      if (isSelf)
      {
        int newRankValue = this.AllianceSystem.AllianceRightsRankHandler.GetRankValueById(rankWodId);
        int currentRankValue = this.AllianceSystem.AllianceRightsRankHandler.GetRankValueById(this.AllianceSystem.CurrentAllianceRankWodId);
        EventsManager.SendEvent<NotificationEvent>(newRankValue > currentRankValue ? new NotificationEvent(this.AllianceSystem.NotificationAlliancePromotionGranted.Id, newRankValue) : new NotificationEvent(this.AllianceSystem.NotificationAlliancePlayerDemoted.Id, newRankValue));
        this.AllianceSystem.CurrentAllianceRankWodId = rankWodId;
      }
    }

    /// <summary>
    /// Returns early unless the id belongs to the leader and the name differs. The leader object in
    /// PlayerAlliance is then renamed in place, and the whole alliance is broadcast.
    /// </summary>
    private void CheckForAllianceLeaderNameChange(string name, long playerId)
    {
      Player allianceLeader = AllianceSystem.PlayerAlliance.AllianceLeader;
      if (allianceLeader.Id != playerId || allianceLeader.Name.Equals(name))
        return;
      allianceLeader.Name = name;
      EventsManager.SendEvent<ChangedAlliancePropertiesEvent>(new ChangedAlliancePropertiesEvent().Set(AllianceSystem.PlayerAlliance));
    }

    /// <summary>
    /// kickedThisMember is true for ServerAllianceMemberKickedEvent and false for the updated
    /// variant, and it is passed unchanged into every AllianceMemberKickedEvent. Once the local
    /// player is found, kickedSelf stays true for the later entries in the list as well.
    /// </summary>
    private void AllianceMemberGotKicked(List<Player> membersKicked, bool kickedThisMember)
    {
      bool kickedSelf = false;
      long playerId = ElroRia.Moonshots.Shared.Systems.Get<AccountSystem>().PlayerId;
      for (int index = 0; index < membersKicked.Count; ++index)
      {
        if (_allianceMembers.ContainsKey(membersKicked[index].Id))
          _allianceMembers.Remove(membersKicked[index].Id);
        if (membersKicked[index].Id == playerId)
        {
          EventsManager.SendEvent<NotificationEvent>(new NotificationEvent(this.AllianceSystem.NotificationAllianceNotAllied.Id, this.AllianceSystem.PlayerAlliance.AllianceName));
          kickedSelf = true;
          // The id is read before ClearPlayerAlliance, so AllianceLeftEvent carries the alliance
          // that was left.
          long allianceId = this.AllianceSystem.AllianceId;
          this.AllianceSystem.ClearPlayerAlliance();
          EventsManager.SendEvent<AllianceLeftEvent>(new AllianceLeftEvent().Set(allianceId));
          EventsManager.SendEvent<CloseScreens>(new CloseScreens().Set(ElroRia.Moonshots.Shared.Systems.Get<AllianceSystem>().AllianceHelper.AllAllianceScreenIds));
        }
        EventsManager.SendEvent<AllianceMemberKickedEvent>(new AllianceMemberKickedEvent().Set(membersKicked[index].Id, membersKicked[index].Name, kickedThisMember, kickedSelf));
      }
      // One roster event is sent after the loop, even for an empty list.
      EventsManager.SendEvent<AllianceMembersUpdatedEvent>(null);
    }

    private void OnServerAllianceMemberKickedEvent(ServerAllianceMemberKickedEvent eventData)
    {
      this.AllianceMemberGotKicked(eventData.MemberKicked, true);
    }

    private void OnServerAllianceUpdatedMemberKickedEvent(ServerAllianceUpdatedMemberKickedEvent eventData)
    {
      this.AllianceMemberGotKicked(eventData.MemberKicked, false);
    }

    private void OnServerAllianceLeadershipTransferedEvent(ServerAllianceLeadershipTransferedEvent eventData)
    {
      // Without an Alliance, only the old leader's entry is stored, and it is added if absent.
      if (eventData.Alliance != null)
      {
        // Only when both leaders are known does the new leader take the old leader's previous
        // RankWodId, and the old leader's entry is replaced by the server copy.
        if (this._allianceMembers.ContainsKey(eventData.OldLeader.Player.Id) && this._allianceMembers.ContainsKey(eventData.Alliance.AllianceLeader.Id))
        {
          this._allianceMembers[eventData.Alliance.AllianceLeader.Id].RankWodId = this._allianceMembers[eventData.OldLeader.Player.Id].RankWodId;
          this._allianceMembers[eventData.OldLeader.Player.Id] = eventData.OldLeader;
        }
        long playerId = ElroRia.Moonshots.Shared.Systems.Get<AccountSystem>().PlayerId;
        bool isNewLeader = eventData.Alliance.AllianceLeader.Id == playerId;
        bool wasOldLeader = eventData.OldLeader.Player.Id == playerId;
        // The new leader gets the maximum rank id. The former leader gets the rank sent in
        // OldLeader and sees a dialog. Other players only receive the roster event.
        if (isNewLeader)
          UpdateCurrentRankWodId(this.AllianceSystem.AllianceRightsRankHandler.GetRankMaxWodId());
        else if (wasOldLeader)
        {
          UpdateCurrentRankWodId(eventData.OldLeader.RankWodId);
          // The dialog reads the new leader from the roster through the indexer, so that id must
          // be present there.
          OpenTransferedLeaderShipDialog(eventData.Alliance.AllianceLeader.Id);
        }
      }
      else
        _allianceMembers[eventData.OldLeader.Player.Id] = eventData.OldLeader;
      EventsManager.SendEvent<AllianceMembersUpdatedEvent>(null);
    }

    /// <summary>
    /// Returns null when the id is not in the roster.
    /// </summary>
    public AllianceMember GetAllianceMemeberById(long playerId)
    {
      AllianceMember allianceMember;
      if (this._allianceMembers.TryGetValue(playerId, out allianceMember))
        return allianceMember;
      return null;
    }

    /// <summary>
    /// Same lookup, using the account's own PlayerId.
    /// </summary>
    public AllianceMember GetOwnAllianceMember()
    {
      long playerId = ElroRia.Moonshots.Shared.Systems.Get<AccountSystem>().PlayerId;
      AllianceMember allianceMember;
      if (this._allianceMembers.TryGetValue(playerId, out allianceMember))
        return allianceMember;
      return null;
    }

    public Dictionary<long, AllianceMember> GetAllianceMembers()
    {
      return this._allianceMembers;
    }

    /// <summary>
    /// Both names are lower-cased, so the match ignores case. The first match in dictionary
    /// enumeration order wins, and -1 means no match.
    /// </summary>
    public long FindAllianceMemberByName(string name)
    {
      long memberId = -1;
      using (Dictionary<long, AllianceMember>.ValueCollection.Enumerator enumerator = this._allianceMembers.Values.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          AllianceMember current = enumerator.Current;
          if (current.Player.Name.ToLower().Equals(name.ToLower()))
          {
            memberId = current.Player.Id;
            break;
          }
        }
      }
      return memberId;
    }

    /// <summary>
    /// Only sends a query event and returns; the roster is not touched here.
    /// </summary>
    public void FetchAllianceMembers(long allianceId)
    {
      EventsManager.SendEvent<GetAllianceMembersQueryEvent>(new GetAllianceMembersQueryEvent().Set(allianceId));
    }

    /// <summary>
    /// Checks the argument against the roster's keys, which are player ids.
    /// </summary>
    public bool IsAllianceMember(long allianceId)
    {
      return this._allianceMembers.ContainsKey(allianceId);
    }

    private void OpenTransferedLeaderShipDialog(long newLeaderId)
    {
      // The first three strings and the empty callback are placeholders. SetLowerParameters fills
      // in the new leader's name, the alliance tag and the alliance name.
      EventsManager.SendEvent<OpenDialog>(new OpenDialog().Set(AllianceSystem.AllianceHelper.AllianceTransferedLeadershipDialog.AssetName, new AllianceKickPlayerDialogParameters(string.Empty, string.Empty, string.Empty, () => { }, null, null).SetLowerParameters(_allianceMembers[newLeaderId].Player.Name, AllianceSystem.PlayerAlliance.AllianceTag, AllianceSystem.PlayerAlliance.AllianceName), false));
    }

    private void UpdateCurrentRankWodId(int newRankWodId)
    {
      // The rank is stored before AllianceMemberUpdatedEvent is sent with true, so listeners read
      // the new value.
      this.AllianceSystem.CurrentAllianceRankWodId = newRankWodId;
      EventsManager.SendEvent<AllianceMemberUpdatedEvent>(new AllianceMemberUpdatedEvent().Set(true));
    }
  }
}
