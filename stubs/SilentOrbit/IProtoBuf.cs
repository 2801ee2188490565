// Stand-in for SilentOrbit.ProtocolBuffers.IProtoBuf: the interface the generated message classes implement.
namespace SilentOrbit.ProtocolBuffers
{
	public interface IProtoBuf
	{
		/// <summary>Fills this message from its serialized bytes and returns it.</summary>
		IProtoBuf ToObject(byte[] buffer);

		/// <summary>The serialized bytes of this message.</summary>
		byte[] ToBytes();
	}
}
