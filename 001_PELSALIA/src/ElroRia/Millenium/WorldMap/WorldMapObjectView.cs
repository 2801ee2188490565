/*
 * A world-map object that can be clicked: SetupInfo stores the WorldMapObject data and then spawns
 * a pooled copy of VisualModel at this object's position plus InSlotLocalPosition. While the
 * component is enabled it listens for game-state changes, and these set IsClickable from the
 * ClickableGameState list. Disabling it recycles the spawned model and removes the listener. A
 * click sends a WorldMapObjectClickedEvent with the stored data, the object type and the data's
 * position. The highlight target is the spawned model, or this transform if there is none.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Inputs.World;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace ElroRia.Millenium.WorldMap
{
    public class WorldMapObjectView : MoonshotsMonoBehaviour, IWorldObjectClickable
    {
        [SerializeField]
        protected GameStateEnum[] ClickableGameState;
        [SerializeField]
        protected WorldMapObjectType WorldMapObjectType;
        [SerializeField]
        protected string WorldMapObjectTitle;
        [SerializeField]
        protected GameObject VisualModel;
        protected GameObject SpanwedModel;

        [SerializeField]
        protected Vector3 InSlotLocalPosition;

        public WorldMapObject WorldMapObjectData { get; protected set; }

        public bool IsClickable { get; private set; }
        public int Priority { get { return 2; } }
        /// <summary>
        /// Reads WorldMapObjectData, so it is only valid after SetupInfo has run.
        /// </summary>
        public long Id { get { return WorldMapObjectData.Id; } }


        public bool BlocksRaycasts { get { return true; } }


        /// <summary>
        /// Does nothing when no prefab is assigned or a model already exists, so repeated calls
        /// spawn at most one model. The position is set in world space, e.g. an object at (10,0,5)
        /// with offset (0,1,0) places the model at (10,1,5).
        /// </summary>
        protected virtual void SpawnModel()
        {
            if(this.VisualModel != null && this.SpanwedModel == null)
            {
                SpanwedModel = VisualModel.GetPoolObject();
                SpanwedModel.transform.position = this.gameObject.transform.position + this.InSlotLocalPosition;
                ElroRia.Millenium.Utils.ShaderHelper.ApplyShaders(this.SpanwedModel);
            }
        }
        protected virtual void OnEnable()
        {
            this.Listeners().Add<GameStateChangedEvent>(this.OnChangeGameStateEvent);
        }

        protected virtual void OnDisable()
        {
            // The reference is cleared after recycling so that SpawnModel can spawn a fresh model
            // after the object is enabled again.
            if (this.SpanwedModel)
            {
                SpanwedModel.Recycle();
                SpanwedModel = null;
            }
            this.Listeners().Remove<GameStateChangedEvent>(this.OnChangeGameStateEvent);

        }

        protected virtual void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// The data is stored before the model is spawned, so overrides of SpawnModel can already
        /// read WorldMapObjectData.
        /// </summary>
        public virtual void SetupInfo(WorldMapObject worldMapObject)
        {
            UpdateData(worldMapObject);
            SpawnModel();
        }

        protected virtual void UpdateData(WorldMapObject worldMapObject)
        {
            WorldMapObjectData = worldMapObject;
        }
            
        protected virtual void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            this.UpdateClickable(eventData.ActiveGameState);
        }

        /// <summary>
        /// Any match in the array sets the flag to true, and an empty array leaves it false. It
        /// changes only when a state event arrives, so after enabling it keeps its old value until
        /// the next event.
        /// </summary>
        public void UpdateClickable(GameStateEnum newState)
        {
            this.IsClickable = false;
            for (int i = 0; i < this.ClickableGameState.Length; i++)
            {
                if(newState == this.ClickableGameState[i])
                {
                    this.IsClickable = true;
                }
            }
        }

        /// <summary>
        /// The position is converted to WorldMapCoordinates with an explicit cast;
        /// WorldMapObjectData must have been set by SetupInfo first.
        /// </summary>
        public virtual void OnWorldObjectClicked(InputEvent eventData)
        {
            EventsManager.SendEvent(new WorldMapObjectClickedEvent().Set(WorldMapObjectData, this.WorldMapObjectType,
                                                                           (WorldMapCoordinates) this.WorldMapObjectData.Position));
        }

        public GameObject GetSpawnedModel()
        {
            return this.SpanwedModel;
        }

        public WorldMapObjectType GetWorldMapObjectType()
        {
            return this.WorldMapObjectType;
        }

        public virtual Transform GetTransformToHighlight()
        {
            Transform transform = this.GetSpawnedModel() == null ? this.transform : this.GetSpawnedModel().transform;
            return transform;
        }
    }
}
