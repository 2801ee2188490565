/*
 * Asset bundling a tutorial cover, a sprite and a colour reference, with SpawnInside on by
 * default. WidgetStateTutorialEffect refers to it.
 */
using PELSALIA.MoonshotsShared;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	[CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/Effects/UnavailableCover")]
	public class UnavailableCoverTutorialEffect : ScriptableObject
	{
		public TutorialCover TutorialCover;
		public Sprite Sprite;
		public ColorReference Color;
		public bool SpawnInside = true;
	}
}
