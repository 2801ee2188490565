/*
 * Compile-time string constants naming the world map camera, the main canvas and the tutorial hint
 * anchor.
 */
namespace PELSALIA.Millennium
{
	public class Tag
	{
		public const string WORLDMAP_CAMERA = "WorldmapCamera";

		public const string MAIN_CANVAS = "MainCanvas";

		public const string TUTORIAL_WORLD_OBJECT_HINT_ANCHOR = "TutorialWorldObjectHintAnchor";
	}
}
