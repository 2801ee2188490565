using System;
using ElroRia.Millenium.Tasks.Data;

namespace PELSALIA.Millennium.Hud
{
    /// <summary>
    /// Definition of a queue to be displayed on a Multitask Widget.
    /// </summary>
    public interface IEmptyQueueDefinition: IComparable<IEmptyQueueDefinition>
    {
        /// <summary>
        /// Accesor for the task type of this definition.
        /// </summary>
        TaskTypeEnum TaskType { get; }

        /// <summary>
        /// Accesor for the kind of definition.
        /// </summary>
        EmptyQueueDefinitionType DefinitionType { get; }

        /// <summary>
        /// Accesor for a group where the definition will appear.
        /// </summary>
        int Group { get; }

        /// <summary>
        /// Accesor for where the definition will appear inside a group.
        /// </summary>
        int SortingIndex { get; set; }
    }
}
