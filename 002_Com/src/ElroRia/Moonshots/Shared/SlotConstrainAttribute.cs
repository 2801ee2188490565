/*
 * Decides whether a widget may fill a slot. The widget is allowed if it is an instance of the
 * constrain type or, for IUseWidgetModel<TModel>, if its Widget<> model type accepts TModel.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Names what a slot field takes: a widget type, or IUseWidgetModel&lt;TModel&gt; for any
    /// widget whose model is a TModel.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SlotConstrainAttribute : Attribute
    {
        public Type ConstrainType { get; private set; }

        public SlotConstrainAttribute(Type constrainType)
        {
            ConstrainType = constrainType;
        }

        public bool Allows(Widget content)
        {
            if (ConstrainType.IsGenericType && ConstrainType.GetGenericTypeDefinition() == typeof(IUseWidgetModel<>))
            {
                var modelType = ConstrainType.GetGenericArguments()[0];
                // Walks up the base classes to the first Widget<M> and allows the widget when a
                // TModel can be assigned to M; for example, Widget<object> takes any model. A
                // widget with no Widget<> base is refused.
                for (var type = content.GetType(); type != null; type = type.BaseType)
                {
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Widget<>))
                    {
                        return type.GetGenericArguments()[0].IsAssignableFrom(modelType);
                    }
                }
                return false;
            }
            return ConstrainType.IsInstanceOfType(content);
        }
    }
}
