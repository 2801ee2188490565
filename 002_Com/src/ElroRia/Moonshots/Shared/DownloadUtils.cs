namespace ElroRia.Moonshots.Shared
{
	using System;
	using System.Collections;
	using UnityEngine;

	public static class DownloadUtils
	{
		public static void DownloadText(string url, Action<string> onDownloadComplete)
		{
			Systems.Get<UpdatesSystem>().StartCoroutine(DownloadTextWWW(url, onDownloadComplete));
		}

		private static IEnumerator DownloadTextWWW(string url, Action<string> onDownloadComplete)
		{
			using (WWW www = new WWW(url))
			{
				// Yielding the WWW suspends the coroutine until the request completes, and the
				// callback runs before the using block disposes it.
				yield return www;

				onDownloadComplete(www.text);
			}
		}

		public static void DownloadImage(string url, Action<Texture2D> OnDownloadImageComplete)
		{
			Systems.Get<UpdatesSystem>().StartCoroutine(DownloadImageWWW(url, OnDownloadImageComplete));
		}

		private static IEnumerator DownloadImageWWW(string url, Action<Texture2D> onDownloadPictureComplete)
		{
			using (WWW www = new WWW(url))
			{
				yield return www;

				onDownloadPictureComplete(www.texture);
			}
		}
	}
}
