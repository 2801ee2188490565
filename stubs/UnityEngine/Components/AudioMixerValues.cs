// Engine stand-in: reading back an exposed parameter of the mixer (UnityEngine.Audio.AudioMixer.GetFloat).
namespace UnityEngine.Audio
{
	public partial class AudioMixer
	{
		/// <summary>The value set on the exposed parameter; false when none is set (the snapshots rule it).</summary>
		public bool GetFloat(string name, out float value) => _values.TryGetValue(name, out value);
	}
}
