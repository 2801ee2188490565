/*
 * Instrument played at a given beat number, and stoppable.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IInstrument
    {
        void Play(int currentBeat);
        void Stop();
    }
}
