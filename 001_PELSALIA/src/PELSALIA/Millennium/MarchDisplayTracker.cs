/*
 * Keeps trackable display objects registered by march id, at most one per concrete type under each
 * id, and disposes them after a delay once asked. Track replaces any trackable of the same type
 * for the id, and Dispose only schedules the disposal. UpdateTrackable runs each frame only while
 * the flat list is non-empty and carries out the scheduled disposals.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchDisplayTracker : MonoBehaviour, IMarchDisplayTracker
    {
        #region - Constants -

        /// <summary>
        /// Added to TimestampUtil.CurrentTime by Dispose to set when the trackable is actually
        /// disposed.
        /// </summary>
        private const float DISPOSE_DELAY = 5f;

        #endregion - Constants -



        #region - Private Fields -

        /// <summary>
        /// Flat list scanned each frame; _trackables indexes the same objects by TrackableId for
        /// lookup and same-type replacement.
        /// </summary>
        private List<IMarchDisplayTrackable> _trackableList = new List<IMarchDisplayTrackable>();
        private Dictionary<long, List<IMarchDisplayTrackable>> _trackables = new Dictionary<long, List<IMarchDisplayTrackable>>();

        #endregion - Private Fields -

        #region - Public Methods -

        /// <summary>
        /// A replaced trackable is taken out of both collections but not disposed or recycled here.
        /// Tracking the same instance again removes and re-adds it, which also cancels a pending
        /// Dispose because AddTrackable clears the flag.
        /// </summary>
        public void Track(IMarchDisplayTrackable trackable)
        {
            _trackables.TryGetValue(trackable.TrackableId, out var list);

            if (list != null)
            {
                for (var i = 0; i < list.Count;)
                {
                    if (list[i].GetType() == trackable.GetType())
                    {
                        RemoveTrackable(list[i]);
                        list.RemoveAt(i);
                        continue;
                    }

                    ++i;
                }

                list.Add(trackable);
            }
            else
            {
                _trackables[trackable.TrackableId] = new List<IMarchDisplayTrackable>
                {
                    trackable
                };
            }

            AddTrackable(trackable);
        }

        /// <summary>
        /// Only marks the trackable; UpdateTrackable disposes it on the first frame after
        /// CurrentTime passes the stored time, so a second call pushes the deadline back.
        /// </summary>
        public void Dispose(IMarchDisplayTrackable trackable)
        {
            trackable.TrackableShouldDispose = true;
            trackable.TrackableDisposeTime = TimestampUtil.CurrentTime + DISPOSE_DELAY;
        }

        /// <summary>
        /// Unregisters every trackable under the id that has the argument's concrete type, without
        /// disposing it; the id's list stays in the dictionary even when it becomes empty.
        /// </summary>
        public void Remove(IMarchDisplayTrackable trackable)
        {
            _trackables.TryGetValue(trackable.TrackableId, out var list);
            if (list != null)
            {
                for (var i = 0; i < list.Count;)
                {
                    if (list[i].GetType() == trackable.GetType())
                    {
                        RemoveTrackable(list[i]);
                        list.RemoveAt(i);
                        continue;
                    }

                    ++i;
                }
            }
        }

        /// <summary>
        /// Returns null when nothing was ever tracked under the id.
        /// </summary>
        public List<IMarchDisplayTrackable> GetTrackables(long trackableId)
        {
            _trackables.TryGetValue(trackableId, out var list);
            return list;
        }

        /// <summary>
        /// Returns the first trackable under the id that is a T, or default(T) when there is none.
        /// </summary>
        public T GetTrackable<T>(long trackableId) where T : IMarchDisplayTrackable
        {
            var returnValue = default(T);

            _trackables.TryGetValue(trackableId, out var list);
            if (list != null)
            {
                for (var i = 0; i < list.Count; i++)
                {
                    if (list[i] is T)
                    {
                        returnValue = (T) list[i];
                        break;
                    }
                }
            }

            return returnValue;
        }

        private void AddTrackable(IMarchDisplayTrackable trackable)
        {
            trackable.TrackableShouldDispose = false;

            // The per-frame update is registered when the list goes from empty to one entry and
            // removed in RemoveTrackable when it goes back to empty.
            if (_trackableList.Count == 0)
            {
                UpdatesManager.AddUpdate(UpdateTrackable, this);
            }

            _trackableList.Add(trackable);
        }

        private void RemoveTrackable(IMarchDisplayTrackable trackable)
        {
            trackable.TrackableShouldDispose = false;
            _trackableList.Remove(trackable);

            if (_trackableList.Count == 0)
            {
                UpdatesManager.RemoveUpdate(UpdateTrackable);
            }
        }

        private void UpdateTrackable()
        {
            var currentTime = TimestampUtil.CurrentTime;
            for (var i = 0; i < _trackableList.Count;)
            {
                var trackable = _trackableList[i];
                // A due entry is removed through Remove, which also drops it from _trackableList,
                // so i stays where it is.
                if (trackable.TrackableShouldDispose && currentTime > trackable.TrackableDisposeTime)
                {
                    trackable.TrackableShouldDispose = false;
                    trackable.TrackableDispose();
                    Remove(trackable);
                }
                else
                {
                    ++i;
                }
            }

            if (_trackableList.Count == 0)
            {
                UpdatesManager.RemoveUpdate(UpdateTrackable);
            }
        }

        public void OnDestroy()
        {
            UpdatesManager.RemoveUpdate(UpdateTrackable);
            Clear();
        }

        public void Clear()
        {
            for (var i = 0; i < _trackableList.Count; i++)
            {
                // Recycle is called on every tracked entry whatever its dispose state, and then
                // both collections are emptied.
                _trackableList[i]?.Recycle();
            }

            _trackableList.Clear();
            _trackables.Clear();
        }

        #endregion - Public Methods -
    }
}
