using System;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// A layout slot of a widget: the slot's id, the widget prefab to spawn in it, and the
    /// instance spawned there by Widget.SpawnContentInLayout.
    /// </summary>
    [Serializable]
    public class SlotContent
    {
        public string SlotId;

        public Widget Content;

        [NonSerialized]
        public Widget contentInstance;

        public Slot Slot { get; set; }

        /// <summary>
        /// The spawned instance as T, or default when nothing (or something else) is spawned.
        /// </summary>
        public T As<T>()
        {
            return contentInstance is T ? (T)(object)contentInstance : default(T);
        }

        /// <summary>
        /// Disposes the spawned instance, leaving the slot empty.
        /// </summary>
        public virtual void Dispose()
        {
            var instance = contentInstance;
            contentInstance = null;
            if (instance != null)
            {
                instance.Dispose();
            }
        }
    }
}
