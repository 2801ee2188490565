/*
 * Shows a world-map effect of the configured type at a fixed map coordinate. It then finishes the
 * tutorial step only after a delay, so the next step waits out the effect time.
 */
using ElroRia.Moonshots.Millenium.Buildings.City;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Scripts.WorldMap.Effects;
using UnityEngine;

namespace PELSALIA.Millennium {
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/DisplayWorldMapFx")]
	public class DisplayWorldMapFxInstruction : TutorialInstruction {
		[SerializeField] private WorldMapEffectType _worldMapEffectType;
		[SerializeField] private SerializableWorldMapCoordinates _position;
		[SerializeField] private float _duration = 1.0f;
		
		public override void Begin() {
			var effectsManager = Systems.Get<ElroRia.Millenium.WorldMap.WorldMapSystem>().EffectsManager;
			effectsManager.ShowEffectUnique(_worldMapEffectType, _position.ToWorldMapCoordinates());
			// With the default _duration of 1.0, End runs about one second after the effect is
			// requested. Nothing here removes the effect.
			Promise.Resolved().WaitForSeconds(_duration).Then(() => {
				End();
			});
		}
	}
}
