/*
 * Scrolls to the entry with the given id by forcing its normalized scroll position; the returned
 * promise is already resolved.
 */
namespace ElroRia.Moonshots.Shared
{
	public static class ScrollRectMoonshotsExtensions
	{
		public static IPromise FocusListItem(this ScrollRectMoonshots scrollRect, EntryList entryList, int targetId)
		{
			UnityEngine.RectTransform scrollRectTransform = scrollRect.GetComponent<UnityEngine.RectTransform>();
			// Ids of zero or below are ignored.
			if (scrollRectTransform != null && targetId > 0)
			{
				EntryScrollData scrollData = entryList.GetEntryScrollData(targetId);
				scrollRect.ForceScrollPosition(entryList.GetNormalizedScroll(scrollData, scrollRectTransform));
			}

			return Promise.Resolved();
		}
	}
}
