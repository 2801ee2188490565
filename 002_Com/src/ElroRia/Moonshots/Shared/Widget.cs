using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Base of every UI element. A widget is handed out by the widget loader, initialized with its
    /// model (layout spawned, data initialized, listeners added, then OnInitialized), and given
    /// back to the pool by Dispose. The contents of its layout slots are spawned through
    /// SpawnContentInLayout and disposed with it.
    /// </summary>
    public class Widget : MonoBehaviour, IHasStringId, IClose, IOnInitializedCaller<Widget>
    {
        /// <summary>
        /// The event listeners this widget adds, to remove them all at once.
        /// </summary>
        protected EventListeners Listeners()
        {
            return EventHandlerExtensionMethods.Listeners(this);
        }

        /// <summary>
        /// Disposes a widget handed over by a promise, ignoring one already destroyed.
        /// </summary>
        public static readonly Action<Widget> SafeDisposeWidget = widget =>
        {
            if (widget != null)
            {
                widget.Dispose();
            }
        };

        [SerializeField]
        protected ModularLayout _layoutPrefab;

        protected ModularLayout _layoutInstance;

        private readonly List<SlotContent> _spawnedContents = new List<SlotContent>();
        private Action<Widget> _onInitialized;
        private bool _isInitialized;

        /// <summary>
        /// The loader names each instance after its asset, so the id is the asset name.
        /// </summary>
        public string Id { get { return name; } }

        public ModularLayout ModularLayoutPrefab { get { return _layoutPrefab; } }

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>
        /// The model exactly as it was handed to Initialize or UpdateData.
        /// </summary>
        public object OriginalModel { get; private set; }

        public bool IsInitialized { get { return _isInitialized; } }

        public virtual bool Visible
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        public virtual bool Interactable { get; set; } = true;

        protected virtual void Awake()
        {
        }

        /// <summary>
        /// A widget destroyed without being closed (its scene unloaded) stops listening too.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (_isInitialized)
                RemoveListeners();
        }

        /// <summary>
        /// Parents the widget, takes the model, spawns the layout, initializes the data and spawns
        /// the automatic slot contents. The promise resolves after OnInitialized has run.
        /// </summary>
        public virtual IPromise Initialize(object model, Transform parent)
        {
            _isInitialized = false;
            if (parent != null)
            {
                transform.SetParentAndResetScale(parent);
            }
            gameObject.SetActive(true);

            OriginalModel = model;
            SetModel(model);

            return SpawnLayout()
                .Then(() => InitializeData())
                .Then(() => SpawnSlotContentBehaviours())
                .Then(() =>
                {
                    AddListeners();
                    _isInitialized = true;
                    OnInitialized();
                });
        }

        /// <summary>
        /// Takes a new model and refreshes the widget through OnDataChanged.
        /// </summary>
        public IPromise UpdateData(object newData)
        {
            OriginalModel = newData;
            SetModel(newData);
            return OnDataChanged();
        }

        protected virtual void SetModel(object model)
        {
        }

        protected virtual IPromise InitializeData()
        {
            return Promise.Resolved();
        }

        protected virtual IPromise OnDataChanged()
        {
            return Promise.Resolved();
        }

        protected virtual void AddListeners()
        {
        }

        protected virtual void RemoveListeners()
        {
        }

        /// <summary>
        /// Tells the widget's components and the layout's components, then the registered
        /// callbacks (each called once).
        /// </summary>
        public virtual void OnInitialized()
        {
            foreach (var component in GetComponents<IWidgetComponent>())
            {
                component.OnInitialized();
            }
            if (_layoutInstance != null)
            {
                foreach (var spawnable in _layoutInstance.GetComponentsInChildren<ISpawnable>(true))
                {
                    spawnable.OnWidgetInitialized();
                }
            }

            var callbacks = _onInitialized;
            _onInitialized = null;
            if (callbacks != null)
            {
                callbacks(this);
            }
        }

        public void AddOnInitializedCallback(Action<Widget> callback)
        {
            if (_isInitialized)
            {
                callback(this);
                return;
            }
            _onInitialized += callback;
        }

        public void RemoveOnInitializedCallback(Action<Widget> callback)
        {
            _onInitialized -= callback;
        }

        /// <summary>
        /// Spawns the layout prefab under the widget. A widget without a layout prefab uses a
        /// ModularLayout on its own object, if it has one. Dispose gives the layout back.
        /// </summary>
        protected virtual IPromise SpawnLayout()
        {
            if (_layoutInstance == null)
            {
                _layoutInstance = _layoutPrefab != null
                    ? ModularLayoutLoader.Spawn(_layoutPrefab, transform)
                    : GetComponent<ModularLayout>();
            }
            if (_layoutInstance != null)
            {
                foreach (var spawnable in _layoutInstance.GetComponentsInChildren<ISpawnable>(true))
                {
                    spawnable.OnLayoutInitialize();
                }
            }
            return Promise.Resolved();
        }

        public IPromise<Widget> SpawnContentInLayout(SlotContent slotContent)
        {
            return SpawnContentInLayout(slotContent, null);
        }

        /// <summary>
        /// Loads the slot's content widget into the layout slot named by SlotId and initializes it
        /// with the parameters; the promise hands the spawned widget on. The content must be of the
        /// type the slot field's SlotConstrain allows, else the promise is rejected.
        /// </summary>
        public IPromise<Widget> SpawnContentInLayout(SlotContent slotContent, object parameters)
        {
            if (slotContent == null || slotContent.Content == null)
            {
                return RejectedWidget(new ArgumentException("No content to spawn in " + Id));
            }

            var constrain = GetSlotConstrain(slotContent);
            if (constrain != null && !constrain.Allows(slotContent.Content))
            {
                return RejectedWidget(new ArgumentException(
                    string.Format("{0} is not allowed in slot {1} of {2}", slotContent.Content.GetType().Name, slotContent.SlotId, Id)));
            }

            var slot = GetSlot(slotContent.SlotId);
            var parent = slot != null ? slot.transform : transform;
            slotContent.Slot = slot;

            // Content still spawned from an earlier initialize goes back to the pool first.
            if (slotContent.contentInstance != null)
            {
                DisposeSpecificSlotContent(slotContent);
            }

            var promise = new Promise<Widget>();
            AssetProvider.GetWidget(slotContent.Content, parameters, parent).Then(widget =>
            {
                slotContent.contentInstance = widget;
                _spawnedContents.Add(slotContent);
                promise.Resolve(widget);
            }, promise.Reject);
            return promise;
        }

        private static IPromise<Widget> RejectedWidget(Exception exception)
        {
            var promise = new Promise<Widget>();
            promise.Reject(exception);
            return promise;
        }

        /// <summary>
        /// Spawns each slot of the list with the parameters the selector gives for it.
        /// </summary>
        public IPromise SpawnContentInLayout<TSlot>(IList<TSlot> slotContents, Func<TSlot, object> parameters) where TSlot : SlotContent
        {
            var promises = new List<IPromise>();
            foreach (var slotContent in slotContents)
            {
                promises.Add(SpawnContentInLayout(slotContent, parameters(slotContent)));
            }
            return Promise.All(promises);
        }

        /// <summary>
        /// Spawns each slot of the list with the parameters at the same index.
        /// </summary>
        public IPromise SpawnContentInLayout<TSlot>(IList<TSlot> slotContents, IList<object> parameters) where TSlot : SlotContent
        {
            var promises = new List<IPromise>();
            for (int i = 0; i < slotContents.Count; i++)
            {
                promises.Add(SpawnContentInLayout(slotContents[i], i < parameters.Count ? parameters[i] : null));
            }
            return Promise.All(promises);
        }

        public void DisposeSpecificSlotContent(SlotContent slotContent)
        {
            _spawnedContents.Remove(slotContent);
            slotContent.Dispose();
        }

        public Slot GetSlot(string slotId)
        {
            return _layoutInstance != null ? _layoutInstance.GetSlot(slotId) : null;
        }

        public T GetComponentInLayoutSlot<T>(string slotId)
        {
            var slot = GetSlot(slotId);
            return slot != null ? slot.GetComponentInChildren<T>() : default(T);
        }

        public T[] GetComponentsInLayout<T>()
        {
            return _layoutInstance != null ? _layoutInstance.GetComponentsInChildren<T>(true) : GetComponentsInChildren<T>(true);
        }

        /// <summary>
        /// Finds the SlotConstrain of the slot content: on the widget field that holds it, or on
        /// the SlotContentBehaviour of the widget's object that holds it.
        /// </summary>
        private SlotConstrainAttribute GetSlotConstrain(SlotContent slotContent)
        {
            for (var type = GetType(); type != null && type != typeof(Widget); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(SlotContent).IsAssignableFrom(field.FieldType) && field.GetValue(this) == slotContent)
                    {
                        return field.GetCustomAttribute<SlotConstrainAttribute>();
                    }
                }
            }
            foreach (var behaviour in GetComponents<SlotContentBehaviour>())
            {
                if (behaviour.GetSlotContent() == slotContent)
                {
                    return behaviour.GetSlotConstrain();
                }
            }
            return null;
        }

        /// <summary>
        /// Spawns the contents of the slot behaviours set to AutoSpawn, with their parameters.
        /// </summary>
        private IPromise SpawnSlotContentBehaviours()
        {
            var promises = new List<IPromise>();
            foreach (var behaviour in GetComponents<SlotContentBehaviour>())
            {
                if (behaviour.AutoSpawn)
                {
                    var hasParameters = behaviour as IHasParameters;
                    promises.Add(SpawnContentInLayout(behaviour.GetSlotContent(), hasParameters != null ? hasParameters.Parameters : null));
                }
            }
            return Promise.All(promises);
        }

        public virtual void Close()
        {
            Dispose();
        }

        /// <summary>
        /// Removes the listeners, disposes the spawned slot contents, gives the layout back and
        /// the widget back to the pool.
        /// </summary>
        public virtual void Dispose()
        {
            RemoveListeners();
            _isInitialized = false;
            _onInitialized = null;

            foreach (var component in GetComponents<IWidgetComponent>())
            {
                component.OnDispose();
            }

            var contents = _spawnedContents.ToArray();
            _spawnedContents.Clear();
            foreach (var slotContent in contents)
            {
                slotContent.Dispose();
            }

            if (_layoutInstance != null)
            {
                foreach (var spawnable in _layoutInstance.GetComponentsInChildren<ISpawnable>(true))
                {
                    spawnable.OnLayoutDispose();
                }
                // A spawned layout goes back to the layout pool; the next initialize spawns one.
                if (_layoutInstance.gameObject != gameObject)
                {
                    ModularLayoutLoader.Return(_layoutInstance);
                }
                _layoutInstance = null;
            }

            gameObject.SetActive(false);
            AssetProvider.ReturnWidget(this);
        }
    }
}
