/*
 * Asset that stores a dialog height and a background sprite.
 */
namespace ElroRia.Moonshots.Shared
{
	using UnityEngine;

	public class DialogSizeConfig : ScriptableObject
	{
		public float Height;

		public Sprite BackgroundImage;
	}
}
