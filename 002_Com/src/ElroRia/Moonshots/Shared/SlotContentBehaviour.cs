using System.Reflection;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// A slot set up on the widget's object: the slot id and content prefab are set in the
    /// inspector, the parameters by the subclass (IHasParameters). When AutoSpawn is set the widget
    /// spawns it while initializing. The slot content lives in the subclass's SlotContent field,
    /// whose SlotConstrain names what the slot takes.
    /// </summary>
    public class SlotContentBehaviour : MonoBehaviour
    {
        [SerializeField]
        private string _slotId;

        [SerializeField]
        private Widget _content;

        [SerializeField]
        private bool _autoSpawn = true;

        public bool AutoSpawn
        {
            get { return _autoSpawn; }
            set { _autoSpawn = value; }
        }

        public T As<T>()
        {
            return GetSlotContent().As<T>();
        }

        public SlotContent GetSlotContent()
        {
            var field = GetSlotContentField();
            var slotContent = field != null ? (SlotContent)field.GetValue(this) : null;
            if (slotContent == null)
            {
                slotContent = new SlotContent { SlotId = _slotId, Content = _content };
                if (field != null)
                {
                    field.SetValue(this, slotContent);
                }
            }
            return slotContent;
        }

        public SlotConstrainAttribute GetSlotConstrain()
        {
            var field = GetSlotContentField();
            return field != null ? field.GetCustomAttribute<SlotConstrainAttribute>() : null;
        }

        private FieldInfo GetSlotContentField()
        {
            for (var type = GetType(); type != null && type != typeof(SlotContentBehaviour); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.FieldType == typeof(SlotContent) && field.IsDefined(typeof(SlotConstrainAttribute), false))
                    {
                        return field;
                    }
                }
            }
            return null;
        }
    }
}
