// Engine stand-in: UnityEngine.LayerMask (written from the project's callers).
// Layer names are project settings: the engine's built-in ones are known, the host registers the rest.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		private static readonly string[] s_LayerNames = new string[32];

		static LayerMask()
		{
			s_LayerNames[0] = "Default";
			s_LayerNames[1] = "TransparentFX";
			s_LayerNames[2] = "Ignore Raycast";
			s_LayerNames[4] = "Water";
			s_LayerNames[5] = "UI";
		}

		private int m_Mask;

		public int value { get => m_Mask; set => m_Mask = value; }

		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

		// Stand-in hook: names a user layer (8..31), as the project's layer settings would.
		public static void SetLayerName(int layer, string layerName) => s_LayerNames[layer] = layerName;

		public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? s_LayerNames[layer] ?? "" : "";

		public static int NameToLayer(string layerName) => Array.IndexOf(s_LayerNames, layerName);
	}
}
