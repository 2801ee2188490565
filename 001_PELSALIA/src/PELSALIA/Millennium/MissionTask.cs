/*
 * Adapts a mission to the generic Task model so it can be listed, named, shown with an icon and
 * time-skipped. Its identity comes from the mission id. Type, Name and IconSprite are computed
 * again on each read from the current MissionType, so setting that property changes them too. Both
 * skip paths send a MissionTimeSkipEvent with the mission id: either consumables, with
 * purchaseAndUse passed through, or hard currency with no list.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Data;
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public class MissionTask : Task, ISpeedUpEligibleTask, IHardCurrencySkippableTask
    {
        readonly long _id;
        readonly int _quality;

        public MissionTask(long id, MissionType missionType, Com.Elroria.Millennium.Protobuf.TaskDuration taskDuration, int quality) : base(taskDuration)
        {
            _id = id;
            MissionType = missionType;
            _quality = quality;
        }

        public MissionType MissionType { get; set; }

        public override long UniqueIdPerType
        {
            get { return _id; }
        }

        public override string Type
        {
            get { return Systems.Get<MillenniumTaskSystem>().ConvertMissionTypeToTaskType(MissionType); }
        }

        public override void UseConsumable(Dictionary<int, int> neededConsumables, bool purchaseAndUse)
        {
            // A null dictionary sends a null list and an empty one sends an empty list. Each pair
            // becomes one QuantityItemWod, key then value, in enumeration order.
            List<QuantityItemWod> consumables = null;
            if (neededConsumables != null)
            {
                consumables = new List<QuantityItemWod>();
                foreach (var consume in neededConsumables)
                {
                    consumables.Add(new QuantityItemWod(consume.Key, consume.Value));
                }
            }
            EventsManager.SendEvent(new MissionTimeSkipEvent().Set(UniqueIdPerType, consumables, false, purchaseAndUse));
        }

        public void HardCurrencySkip()
        {
            EventsManager.SendEvent(new MissionTimeSkipEvent().Set(UniqueIdPerType, null, true, false));
        }

        public void DoTaskSpeedupAction()
        {
            // Opens the configured time-skip screen, passing this task as its parameter.
            EventsManager.SendEvent(new OpenScreen().Set(Systems.Get<MillenniumTaskSystem>().TimeSkipScreen.AssetName, new ConsumableUseTimeSkipScreenParameters().Set(this)));
        }

        public override string Name
        {
            // _quality is passed to Text along with the key built from the name affix and
            // MissionType.
            get { return Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.Name.Format(MissionType), _quality); }
        }

        public override int WodItemId
        {
            // Always 0 for a mission task.
            get { return 0; }
        }

        public override string SecondaryLabelText
        {
            get
            {
                return GetSecondaryLabelText(Name);
            }
        }

        public override string IconSprite
        {
            get { return Systems.Get<IAffixesHolder>().Affixes.TaskMissionIconName.Format(MissionType); }
        }

        public override void OnCancel()
        {
        }
    }
}
