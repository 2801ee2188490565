/*
 * Samples frame rate and memory on a repeating cycle and publishes a PerformanceMeasurmentEvent
 * for each cycle. Update calls whichever of two methods _updateAction holds: DontMeasure idles for
 * just over 300 seconds, then Measure accumulates per-frame samples for just over 30 seconds,
 * sends the results, resets and switches back.
 */
using System;
using ElroRia.Moonshots.CoreTracking;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Tracking
{
  public class PerformanceMeasurementComponent : MonoBehaviour
  {
    const long TimeSpanInSeconds = 30;

    const long FrequencyInSeconds = 5 * 60;

    float durationInSeconds;

    int frames;

    float minFps;

    float maxFps;

    float meanFps;

    float finalFps;

    float minMemory;

    float maxMemory;

    float meanMemory;

    public void Awake()
    {
      this.Reset();

      _updateAction = this.DontMeasure;
    }

    public void Reset()
    {
      this.durationInSeconds = 0f;
      this.frames = 0;
      // Minima start at float.MaxValue so the first sample replaces them.
      this.minFps = float.MaxValue;
      this.maxFps = 0f;
      this.meanFps = 0f;
      this.finalFps = 0f;

      this.minMemory = float.MaxValue;
      this.maxMemory = 0f;
      this.meanMemory = 0f;
    }

    static Action avg;

    Action _updateAction = () => { };

    protected void Update()
    {
      _updateAction();
    }

    protected void DontMeasure()
    {
      // Unscaled delta keeps timing independent of Time.timeScale.
      float deltaTime = Time.unscaledDeltaTime;
      this.durationInSeconds += deltaTime;

      if (this.durationInSeconds > FrequencyInSeconds)
      {
        this.Reset();
        _updateAction = this.Measure;
      }
    }

    protected void Measure()
    {
      float deltaTime = Time.unscaledDeltaTime;
      this.durationInSeconds += deltaTime;
      ++this.frames;

      float frameRate = 1f / deltaTime;

      if (Single.IsNaN(frameRate))
      {
        frameRate = 0f;
      }

      this.minFps = Mathf.Min(this.minFps, frameRate);
      this.maxFps = Mathf.Max(this.maxFps, frameRate);
      this.meanFps += frameRate;

      var memInfo = MemoryHelper.GetMemInfo();

      this.minMemory = Mathf.Min(this.minMemory, memInfo.memused);
      this.maxMemory = Mathf.Max(this.maxMemory, memInfo.memused);
      this.meanMemory += memInfo.memused;

      if (this.durationInSeconds > TimeSpanInSeconds)
      {
        // finalFps is frames over elapsed time, while meanFps averages per-frame rates: frames of
        // 0.01 s and 0.03 s give 2 / 0.04 = 50, against (100 + 33.3) / 2 ≈ 66.7.
        this.finalFps = this.frames / this.durationInSeconds;
        this.meanFps /= this.frames;

        this.meanMemory /= this.frames;

        // Convert.ToInt32 throws OverflowException on out-of-range or infinite values; any
        // exception drops this window's report, and Reset below still runs.
        try
        {
          EventsManager.SendEvent(new PerformanceMeasurmentEvent
          {
            fps = Convert.ToInt32(finalFps),
            maxFps = Convert.ToInt32(maxFps),
            minFps = Convert.ToInt32(minFps),
            meanFps = Convert.ToInt32(meanFps),
            maxMemory = Convert.ToInt32(maxMemory),
            minMemory = Convert.ToInt32(minMemory),
            meanMemory = Convert.ToInt32(meanMemory)
          });
        }
        catch (Exception)
        {
          // ignored
        }

        this.Reset();
        _updateAction = this.DontMeasure;
      }
    }
  }
}
