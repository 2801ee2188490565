/*
 * A menu button defined as an asset. It supplies a title id and icon to the menu, and DoAction
 * runs the configured ActionType unless IsLocked is true, in which case it only logs. The action
 * opens a tabbed screen by asset name, goes to a building screen, or sends events created from
 * type names plus scriptable events. Subclasses override IsLocked to derive the lock from game
 * state. IsAssetValid rejects empty slots in the scriptable event list.
 */
using System;
using System.Collections.Generic;
using Opencoding.Console;
using UnityEngine;
using PELSALIA.Millennium;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class GameMenuButtonSerializable : ScriptableObject, IWidgetModel, IValidateAssetCallbackReceiver
    {
        public enum ActionType
        {
            /// <summary>
            /// The first value, so a newly created asset does nothing but log when pressed.
            /// </summary>
            None = 0,
            CloseAndOpenScreenWithTabs,
            CloseAndGotoBuilding,
            SendEvents
        }

        [SerializeField]
        protected string TitleId;

        [SerializeField]
        protected LocalizationKey TitleKey;

        [SerializeField]
        protected Sprite IconSprite;

        [SerializeField]
        protected ActionType MyActionType;

        [SerializeField]
        protected AssetReference WidgetToOpen;

        [SerializeField]
        protected WodIdAsset BuildingWodIdToOpen;

        /// <summary>
        /// Full type names of GameEvent types; each type needs a public parameterless constructor
        /// for Activator.CreateInstance.
        /// </summary>
        [SerializeField, Type(typeof(GameEvent))]
        protected List<string> ParameterlessEvents;
        [SerializeField]
        protected ScriptableGameEvent[] ScriptableEvents = new ScriptableGameEvent[0];

        [SerializeField]
        protected bool Locked;

        public virtual bool IsLocked
        {
            get { return Locked; }
        }

        public string GetTitleId()
        {
            // TitleKey wins whenever it is set; TitleId is used only when TitleKey is null.
            return TitleKey == null ? TitleId : TitleKey.Key;
        }

        public Sprite GetIconSprite()
        {
            return IconSprite;
        }

        protected void CloseAndOpenScreenWithTabs()
        {
            EventsManager.SendEvent(new OpenScreenWithTabs().Set(WidgetToOpen.AssetName));
        }

        protected void CloseAndGotoBuilding()
        {
            // The building wod id is converted to its characteristic id, and GoToEvent receives
            // that characteristic id.
            int buildingCharacteristics = Systems.Get<MillenniumBuildingSystem>().GetBuildingWod(BuildingWodIdToOpen.Id).CharacteristicId;
            EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToBuildingScreen, buildingCharacteristics));
        }

        public virtual void DoAction()
        {
            if (!IsLocked)
            {
                switch (MyActionType)
                {
                    case ActionType.None:
                        Debug.Log(string.Format("{0} Pressed", name));
                        break;
                    case ActionType.CloseAndOpenScreenWithTabs:
                        CloseAndOpenScreenWithTabs();
                        break;
                    case ActionType.CloseAndGotoBuilding:
                        CloseAndGotoBuilding();
                        break;
                    case ActionType.SendEvents:
                        for (int i = 0; i < ParameterlessEvents.Count; i++)
                        {
                            // Without an assembly-qualified name, Type.GetType searches only the
                            // calling assembly and mscorlib; names it cannot resolve give null and
                            // are skipped without a log.
                            Type eventType = Type.GetType(ParameterlessEvents[i]);
                            if (eventType != null)
                            {
                                object gameEvent = Activator.CreateInstance(eventType);
                                // The runtime type is passed along so the event goes out as its
                                // real type rather than as object.
                                EventsManager.SendEvent(gameEvent, eventType);
                            }
                        }
                        for (int i = 0; i < ScriptableEvents.Length; ++i)
                        {
                            ScriptableEvents[i].SendEvent();
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                Debug.Log(string.Format("{0} Locked", name));
            }
        }

        public bool IsAssetValid()
        {
            if (ScriptableEvents != null)
            {
                for (int i = 0; i < ScriptableEvents.Length; i++)
                {
                    // Stops at the first empty slot and logs its index with this asset as context;
                    // a null array counts as valid.
                    if (ScriptableEvents[i] == null)
                    {
                        Debug.LogError(string.Format("ScriptableEvents null {0}", i), this);
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
