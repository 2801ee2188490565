/*
 * Lets any thread queue actions into a static, lock-guarded queue that is shared by every
 * instance; the update callback registered with UpdatesSystem drains it in FIFO order, skipping
 * nulls.
 */
namespace ElroRia.Moonshots.Shared {
    using System;
    using System.Collections.Generic;
    using UnityEngine;


    public class ThreadsSystem : MonoBehaviour, ISystem {
        private static readonly Queue<Action> ToDispatch = new Queue<Action>();

        public void AwakeSystem() {
            UpdatesSystem.AddUpdate(UpdateThreadsCallbacks, this);
        }

        public void PostAwakeSystem() {
        }

        private void OnDestroy() {
            UpdatesSystem.RemoveUpdate(UpdateThreadsCallbacks);
        }

        private void UpdateThreadsCallbacks() {
            InvokeAll();
        }

        /// <summary>
        /// Enqueues a call for the next update.
        /// </summary>
        public static void OnMainThread(Action toAdd) {
            lock(ToDispatch) {
                ToDispatch.Enqueue(toAdd);
            }
        }

        private static void InvokeAll() {
            // The lock is held while the actions run, so other threads calling OnMainThread wait
            // until the drain ends; actions queued from inside a callback run in the same pass.
            lock (ToDispatch) {
                while(ToDispatch.Count > 0) {
                    Action toDispatch = ToDispatch.Dequeue();
                    if(toDispatch != null) {
                        toDispatch();
                    }   
                }
            }
        }
    }
}
