/*
 * Drives a sixteen-step sequencer from FixedUpdate. Once game time reaches the scheduled step, it
 * plays every sampler whose bar interval matches the current bar, passing the current step number,
 * and then advances the step. Steps run 1 to 16 within a bar and bars run 1 to 16 before wrapping,
 * so one full cycle is 256 steps. At the end of each bar, and once on enable, samplers flagged for
 * randomizing are told to change pattern, so a new pattern applies from the next bar's first step.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class Conductor : MonoBehaviour
    {
        private const float MINUTES_TO_SECONDS = 60f;
        /// <summary>
        /// A quarter of a beat, so each step is a sixteenth note at the set tempo.
        /// </summary>
        private const float TIMES_PER_SECOND = 0.25f;

        /// <summary>
        /// Absolute Time.time of the next step, not a delay. OnEnable seeds it with countOff, so
        /// the first step waits until that much game time has passed, or fires at once if the
        /// component is enabled later than that.
        /// </summary>
        private float nextBeat;

        [SerializeField]
        [Range(40, 180)]
        private int currentTempo = 120;

        [SerializeField]
        [Range(0, 16)]
        private float countOff = 2f;

        [SerializeField]
        private List<Sampler> samplers = new List<Sampler>();

        /// <summary>
        /// 1-based bar within the 16-bar cycle.
        /// </summary>
        private int currentBar = 1;

        /// <summary>
        /// 1-based step within the bar. It is sent to instruments before being advanced, so they
        /// see values 1 to 16.
        /// </summary>
        private int currentBeat = 1;

        private bool toChangeSamplers = false;

        void FixedUpdate()
        {
            Metronome();
        }

        void OnEnable()
        {
            nextBeat = countOff;
            CheckAllSampler();
        }

        float TimePerBeat
        {
            // The tempo is limited to 40 to 180 in the inspector. At 120, 60 / 120 * 0.25 gives
            // 0.125 s per step; 40 gives 0.375 s and 180 about 0.083 s.
            get { return MINUTES_TO_SECONDS / currentTempo * TIMES_PER_SECOND; }
        }

        void Metronome()
        {
            // Polled from FixedUpdate, so a step lands on the fixed time-step grid and can be up
            // to one fixed step late.
            if (Time.time >= nextBeat)
            {
                PlayAllSamplers();
                currentBeat++;
                // The next step is timed from now rather than from the passed deadline, so any
                // lateness carries forward instead of being made up.
                nextBeat = Time.time + TimePerBeat;

                if (currentBeat == 17)
                {
                    currentBeat = 1;
                    currentBar++;
                    if (currentBar == 17)
                    {
                        currentBar = 1;
                    }

                    if (toChangeSamplers)
                    {
                        toChangeSamplers = false;
                    }
                    // Runs after the bar counter has moved, so a randomized pattern is in place
                    // before step 1 of the next bar plays.
                    CheckAllSampler();
                }
            }
        }

        private void Play(IInstrument thisInstrument)
        {
            if (thisInstrument!=null)
            {
                thisInstrument.Play(currentBeat);
            }
            else
            {
                Debug.LogWarning("thisInstrument is empty");
            }
          
        }

        private void CheckifRandomizeNextBar(Sampler thisSampler)
        {
            if (thisSampler.randomizePattern)
            {
                thisSampler.ChangePattern();
            }
        }

        private void CheckIfPlayThisBar(Sampler thisSampler)
        {
            // True when currentBar is one more than a multiple of RepeatEveryXBar. With 4, bars 1,
            // 5, 9 and 13 play. With 3, bars 1, 4, 7, 10, 13 and 16 play, then bar 1 plays again
            // right after the 16-bar wrap.
            if ((currentBar + thisSampler.RepeatEveryXBar - 1) % thisSampler.RepeatEveryXBar == 0)
            {
                Play(thisSampler);
            }
        }

        private void PlayAllSamplers()
        {
            if (samplers != null)
            {
                for (int i = 0; i < samplers.Count; i++)
                {
                    Sampler s = samplers[i];
                    CheckIfPlayThisBar(s);
                }
            }
        }

        private void CheckAllSampler()
        {
            if (samplers != null)
            {
                for (int i = 0; i < samplers.Count; i++)
                {
                    CheckifRandomizeNextBar(samplers[i]);
                }
            }
        }
    }
}
