/*
 * Flies a treasure feedback icon across the screen and leaves it under a target transform.
 * InitializeData places the widget at StartPos. When ConsumableWodId maps to a consumable type
 * other than None, it also spawns an icon widget for it as a child. OnInitialized then starts
 * MoveTo, which waits, moves toward TargetPosition and finally reparents the widget. Dispose stops
 * the flight if it is still running and disposes the spawned icon.
 */
using System.Collections;
using PELSALIA.Millennium;
using ElroRia.Millenium;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.WorldMap.Widgets
{
    public class TreasureFeedbackWidgetModel :
        IWidgetModel
    {
        public Vector3 StartPos { get; set; }
        public Transform TargetTransform { get; set; }
        public Vector3 TargetPosition { get; set; }
        public int ConsumableWodId { get; set; }
    }

    [RequireComponent(typeof(CanvasGroup))]
    public class TreasureFeedbackWidget : Widget<TreasureFeedbackWidgetModel>
    {
        /// <summary>
        /// Movement speed in world units per second; each frame moves at most Time.deltaTime *
        /// _speed.
        /// </summary>
        [SerializeField] private float _speed = 1.0f;
        /// <summary>
        /// Delay in seconds before the flight starts.
        /// </summary>
        [SerializeField] private float _waitFor = 0.5f;
        [SerializeField] private AssetReference _consumableIconWidgetPrefab;

        private Coroutine _moving;
        private Widget _consumableIconWidgetInstance;
        
        private CanvasGroup _canvasGroup;

        /// <summary>
        /// Cached on first access; RequireComponent guarantees that a CanvasGroup exists on this
        /// object.
        /// </summary>
        private CanvasGroup CanvasGroup
        {
            get
            {
                if (_canvasGroup == null)
                {
                    _canvasGroup = GetComponent<CanvasGroup>();
                }

                return _canvasGroup;
            }
        }
        
        protected override IPromise InitializeData()
        {
            Interactable = true;
            transform.position = Model.StartPos;
            return SpawnWidgets();
        }

        public override void OnInitialized()
        {
            Visible = true;
            _moving = StartCoroutine(MoveTo(Model.TargetPosition, Model.TargetTransform));
            base.OnInitialized();
        }

        public override bool Interactable
        {
            get => CanvasGroup.interactable;
            set => CanvasGroup.interactable = value;
        }

        public override void Dispose()
        {
            // Stopping the coroutine keeps it from moving and reparenting the widget after
            // disposal.
            if (_moving != null)
            {
                StopCoroutine(_moving);
                _moving = null;
            }
            if (_consumableIconWidgetInstance != null)
            {
                _consumableIconWidgetInstance.Dispose();
                _consumableIconWidgetInstance = null;
            }
            base.Dispose();
        }

        private IPromise SpawnWidgets()
        {
            var consumablesSystem = Systems.Get<ConsumablesSystem>();
            ConsumableType consumableType = consumablesSystem.GetConsumableType(Model.ConsumableWodId);

            // With no consumable type no icon is spawned and the promise resolves right away, so
            // initialization still completes.
            if (consumableType != ConsumableType.None)
            {
                ItemParameters parameters = new ItemParameters() { ItemId = Model.ConsumableWodId };

                return AssetProvider.GetWidget(_consumableIconWidgetPrefab.AssetName, parameters, transform)
                    .Then(instance =>
                    {
                        _consumableIconWidgetInstance = instance;
                        return;
                    });
            }

            return Promise.Resolved();
        }

        private IEnumerator MoveTo(Vector3 targetPos, Transform targetTransform)
        {
            yield return new WaitForSeconds(_waitFor);

            // Worked example: with _speed 1, 60 frames per second and a distance of 2, each step
            // is about 0.0167 units, so the loop takes about 120 frames (2 s). The 0.01 tolerance
            // ends the loop, and SetFinalPosition then snaps exactly onto the target.
            while (Vector3.Distance(transform.position, targetPos) > 0.01f)
            {
                transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * _speed);
                yield return null;
            }

            SetFinalPosition(targetPos, targetTransform);
        }

        private void SetFinalPosition(Vector3 position, Transform targetTransform)
        {
            transform.position = position;
            // worldPositionStays is true, so the icon stays where its flight ended under the new
            // parent.
            transform.SetParent(targetTransform, true);
            // Moving to the first sibling makes it draw behind the target's other UI children.
            transform.SetAsFirstSibling();
        }
    }
}
