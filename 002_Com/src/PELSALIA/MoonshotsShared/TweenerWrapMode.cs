/*
 * Tween repeat modes: once, loop, ping-pong, or ping-pong once.
 */
namespace PELSALIA.MoonshotsShared
{
    public enum TweenerWrapMode
    {
        Once,
        Loop,
        PingPong,
        PingPongOnce
    }
}
