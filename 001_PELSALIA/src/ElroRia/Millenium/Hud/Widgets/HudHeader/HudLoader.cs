/*
 * Builds the HUD at startup by spawning eight widget prefabs one after another in the listed
 * order, then registers this object with ReadySystem once the whole sequence has resolved. The
 * floating action, header, task list and world-map header prefabs are parented under this object's
 * own RectTransform. The footer, quest recommendation, prospecting and march manager prefabs go
 * into their dedicated containers.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hud.Widgets.HudHeader
{
	public class HudLoader : MonoBehaviour
	{
		[SerializeField] private Widget _hudFloatingActionPrefab = default;
		[SerializeField] private Widget _hudFooterPrefab = default;
		[SerializeField] private Widget _hudHeaderPrefab = default;
		[SerializeField] private Widget _hudHeaderWorldMapPrefab = default;
		[SerializeField] private Widget _hudTaskListPrefab = default;
		[SerializeField] private Widget _hudQuestRecommendationPrefab = default;
		[SerializeField] private Widget _hudProspectingPrefab = default;
		[SerializeField] private Widget _hudMarchManagerPrefab = default;

		[SerializeField] private RectTransform _hudFooterContainer = default;
		[SerializeField] private RectTransform _questContainer = default;
		[SerializeField] private RectTransform _prospectingAccessContainer = default;
		[SerializeField] private RectTransform _marchManagerContainer = default;

		private void Start()
		{
			// Each lambda runs only when its turn comes, so a prefab is not requested until the
			// previous one has been spawned.
			Promise.Sequence(
				() => AssetProvider.GetWidget(_hudFloatingActionPrefab, null, GetComponent<RectTransform>()),
				() => AssetProvider.GetWidget(_hudHeaderPrefab, null, GetComponent<RectTransform>()),
				() => AssetProvider.GetWidget(_hudFooterPrefab, null, _hudFooterContainer),
				() => AssetProvider.GetWidget(_hudTaskListPrefab, null, GetComponent<RectTransform>()),
				() => AssetProvider.GetWidget(_hudHeaderWorldMapPrefab, null, GetComponent<RectTransform>()),
				() => AssetProvider.GetWidget(_hudQuestRecommendationPrefab, null, _questContainer),
				() => AssetProvider.GetWidget(_hudProspectingPrefab, null, _prospectingAccessContainer),
				() => AssetProvider.GetWidget(_hudMarchManagerPrefab, null, _marchManagerContainer)
			).Then(() =>
			{
				// Readiness is reported only after all eight spawns resolve.
				Systems.Get<ReadySystem>().AddReady(this);
			});
		}
	}
}
