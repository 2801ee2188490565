// Stand-in for SilentOrbit.ProtocolBuffers.Wire: the protocol buffers wire types.
namespace SilentOrbit.ProtocolBuffers
{
	public enum Wire
	{
		Varint = 0,
		Fixed64 = 1,
		LengthDelimited = 2,
		Start = 3,
		End = 4,
		Fixed32 = 5,
	}
}
