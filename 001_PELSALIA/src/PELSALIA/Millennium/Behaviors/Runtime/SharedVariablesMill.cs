/*
 * Declares the shared variable wrappers that behavior-tree tasks use to read and write
 * game-specific values, plus one task that turns a long into a string. Each wrapper derives from
 * SharedVariable<T> for one value type and adds an implicit conversion from that raw type, which
 * builds a new wrapper with mValue set directly. That conversion is what lets code such as
 * SetSharedLong.OnReset assign 0L to a SharedLong field.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Com.Elroria.Millennium.Protobuf.Missions;
using PELSALIA.Millennium.Consumables;
using PELSALIA.Millennium.ScriptableTypes;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Runtime
{
    [Serializable]
    public class SharedScriptableWidgetType : SharedVariable<ScriptableWidgetType>
    {
        public static implicit operator SharedScriptableWidgetType(ScriptableWidgetType value)
        {
            // Sets the backing field mValue in an object initializer; every wrapper below repeats
            // this pattern for its own type.
            return new SharedScriptableWidgetType { mValue = value };
        }
    }

    [Serializable]
    public class SharedAssetReference : SharedVariable<AssetReference>
    {
        public static implicit operator SharedAssetReference(AssetReference value)
        {
            return new SharedAssetReference { mValue = value };
        }
    }

    [Serializable]
    public class SharedGameStateEnum : SharedVariable<GameStateEnum>
    {
        public static implicit operator SharedGameStateEnum(GameStateEnum value)
        {
            return new SharedGameStateEnum { mValue = value };
        }
    }

    [Serializable]
    public class SharedLocalizationKey : SharedVariable<LocalizationKey>
    {
        public static implicit operator SharedLocalizationKey(LocalizationKey value)
        {
            return new SharedLocalizationKey { mValue = value };
        }
    }

    [Serializable]
    public class SharedLongArray : SharedVariable<long[]>
    {
        /// <summary>
        /// The wrapper stores the array reference it is given, so two wrappers built from one array
        /// see each other's element changes; SetSharedLongArray copies for that reason.
        /// </summary>
        public static implicit operator SharedLongArray(long[] value)
        {
            return new SharedLongArray { mValue = value };
        }
    }

    [Serializable]
    public class SharedLong : SharedVariable<long>
    {
        public static implicit operator SharedLong(long value)
        {
            return new SharedLong { mValue = value };
        }
    }

    /// <summary>
    /// Action that writes the decimal text of InputLong into OutputString and always returns
    /// Success; OutputString is marked required, InputLong is not.
    /// </summary>
    [TaskCategory("Basic/SharedVariable")]
    [TaskDescription("Maps a long to a string representation")]
    public class SharedLongToString : BehaviorDesigner.Runtime.Tasks.Action
    {
        public SharedLong InputLong;

        [RequiredField]
        public SharedString OutputString;

        public override TaskStatus OnUpdate()
        {
            var value = InputLong.Value;
            OutputString.SetValue(value.ToString());
            return TaskStatus.Success;
        }
    }

    [Serializable]
    public class SharedTaskTypeEnum : SharedVariable<TaskTypeEnum>
    {
        public static implicit operator SharedTaskTypeEnum(TaskTypeEnum value)
        {
            return new SharedTaskTypeEnum { mValue = value };
        }
    }

    /// <summary>
    /// Wraps the nested TimeSkipTypeEnum declared inside TimeSkipTypeWod.
    /// </summary>
    [Serializable]
    public class SharedTimeSkipType : SharedVariable<TimeSkipTypeWod.TimeSkipTypeEnum>
    {
        public static implicit operator SharedTimeSkipType(TimeSkipTypeWod.TimeSkipTypeEnum value)
        {
            return new SharedTimeSkipType { mValue = value };
        }
    }

    [Serializable]
    public class SharedGoToType : SharedVariable<GoToType>
    {
        public static implicit operator SharedGoToType(GoToType value)
        {
            return new SharedGoToType { mValue = value };
        }
    }

    /// <summary>
    /// Holds the array reference as given, like SharedLongArray.
    /// </summary>
    [Serializable]
    public class SharedStringArray : SharedVariable<string[]>
    {
        public static implicit operator SharedStringArray(string[] value)
        {
            return new SharedStringArray { mValue = value };
        }
    }

    public class SharedMissionType : SharedVariable<MissionType>
    {
        public static implicit operator SharedMissionType(MissionType value)
        {
            return new SharedMissionType { mValue = value };
        }
    }
}
