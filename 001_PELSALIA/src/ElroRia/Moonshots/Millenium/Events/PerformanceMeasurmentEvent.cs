/*
 * Holds one window of frame-rate and memory statistics, passed from the measurement component to
 * tracking.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Events
{
  public class PerformanceMeasurmentEvent : GameEvent
  {
    public int maxFps;

    public int meanFps;

    public int minFps = 255;

    public int fps;

    public int minMemory;

    public int maxMemory;

    public int meanMemory;
  }
}
