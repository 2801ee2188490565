/*
 * Drives audio mixer snapshots from game events. On Awake it subscribes to music-track and
 * attenuation events and fades into the first pair's unattenuated snapshot. Battle and peace track
 * changes cross-fade between fixed snapshots, turn the MUS_BATTLE object on or off and control the
 * peace-music morpher. On destroy it jumps back to the initial snapshot and removes its listeners.
 */
using PELSALIA.Millennium;
using UnityEngine;
using UnityEngine.Audio;

public class SnapshotSwitcher : MonoBehaviour {

    [SerializeField]
    private AudioMixerSnapshot InitialSnapshot;

    [SerializeField]
    private AudioMixerSnapshot BattleMusic_00;

    [SerializeField]
    private AudioMixerSnapshot BattleMusic_Battle;

    [SerializeField]
    private AudioMixerSnapshot PeaceMusic_Battle;

    [SerializeField]
    private SnapshotPair[] snapshotPairs;

    [SerializeField]
    private SnapshotPair prospectingSnapshotPair;

    [SerializeField]
    private Morphing PeaceMusicMorpher;

    [SerializeField]
    private float onAwakeFadeInTIme = 3;

    [SerializeField, Range(1,8)]
    private float transitionTime = 2f;
    
    [SerializeField]
	private GameObject MUS_BATTLE;
	
    void Awake () {
        this.Listeners()
            .Add<ChangeMusicTrackEvent>(OnChangeMusicTrackEvent)
            .Add<AttenuateMusicEvent>(OnAttenuateMusicEvent);
        // Needs at least one element in snapshotPairs. An empty array throws here.
        TransitionToSnapShot(snapshotPairs[0].unAttenuatedSnapShot, onAwakeFadeInTIme);
    }
    void OnDestroy() {
         // Snaps back to the initial snapshot with no fade, but only when one is assigned.
         if (InitialSnapshot){
            TransitionToSnapShot(InitialSnapshot,0);
        }
        this.Listeners()
            .RemoveAll(); 
    }
    /// <summary>
    /// Null snapshots are skipped quietly, so slots left unassigned in the inspector do nothing.
    /// </summary>
    private void TransitionToSnapShot(AudioMixerSnapshot ss,float ssTransitionTime = 0){
        if (ss != null){
            ss.TransitionTo(ssTransitionTime);
        }
    }

    /// <summary>
    /// An attenuated/unattenuated snapshot pair with its own fade time, in the range 0–8.
    /// </summary>
    [System.Serializable]
    public class SnapshotPair {
        public AudioMixerSnapshot attenuatedSnapShot;
        public AudioMixerSnapshot unAttenuatedSnapShot;
        [SerializeField, Range(0, 8)]
        public float attenuationTransitionTime = 2f;
    }

    /// <summary>
    /// Attenuating moves every pair to its attenuated snapshot. The prospecting pair is attenuated
    /// only while prospecting and otherwise stays unattenuated. Removing attenuation restores every
    /// pair, including the prospecting one.
    /// </summary>
    private void OnAttenuateMusicEvent(AttenuateMusicEvent eventData) {    
        if (eventData.Attenuate) {
            foreach (SnapshotPair preset in snapshotPairs) {
                TransitionToSnapShot(preset.attenuatedSnapShot, preset.attenuationTransitionTime);
            }
            if (eventData.IsProspecting) {
                TransitionToSnapShot(prospectingSnapshotPair.attenuatedSnapShot, prospectingSnapshotPair.attenuationTransitionTime);
            } else {
                TransitionToSnapShot(prospectingSnapshotPair.unAttenuatedSnapShot, prospectingSnapshotPair.attenuationTransitionTime);
            }
        } else {
            foreach (SnapshotPair preset in snapshotPairs) {
                TransitionToSnapShot(preset.unAttenuatedSnapShot, preset.attenuationTransitionTime);
            }   
            TransitionToSnapShot(prospectingSnapshotPair.unAttenuatedSnapShot, prospectingSnapshotPair.attenuationTransitionTime);
        }
    }

    private void OnChangeMusicTrackEvent(ChangeMusicTrackEvent eventData) {
        switch (eventData.Track) {
            case MusicTrack.Peace:
                FadeToPeaceMusic();
                break;

            case MusicTrack.Battle:
                FadeToBattleMusic();
                break;
        }
    }
    private void FadeToBattleMusic() {
        // Nothing happens unless all three snapshots and the morpher are assigned.
        if (BattleMusic_00 && BattleMusic_Battle && PeaceMusic_Battle && PeaceMusicMorpher) {
			// Turning battle music on also cancels any deactivation still pending from an earlier
			// fade to peace.
			ToggleBattleMusic(true);
			PeaceMusicMorpher.StopCrossFade();
            BattleMusic_Battle.TransitionTo(transitionTime);
            PeaceMusic_Battle.TransitionTo(transitionTime);
        }
    }
    private void FadeToPeaceMusic() {
        if (BattleMusic_00 && BattleMusic_Battle && PeaceMusic_Battle && PeaceMusicMorpher) {
			// Schedules the parameterless overload, so the battle object turns off only after the
			// fade has had transitionTime seconds.
			Invoke("ToggleBattleMusic", transitionTime);
            BattleMusic_00.TransitionTo(transitionTime);
    
            PeaceMusicMorpher.CheckAndStart();   
        }
    }
	private void ToggleBattleMusic(bool TurnON) {
		if(MUS_BATTLE != null){
			MUS_BATTLE.SetActive(TurnON);
			// Cancels every pending Invoke on this component, not just the deactivation. This only
			// happens when MUS_BATTLE is assigned.
			CancelInvoke();
		}
	}
	/// <summary>
	/// Target for the Invoke by name, which cannot pass arguments. It turns battle music off.
	/// </summary>
	private void ToggleBattleMusic() {
		ToggleBattleMusic(false);
	}
}
