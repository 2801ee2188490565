/*
 * Spawns, updates and removes a badge widget from a numeric value that a badge config reports.
 * OnInitialized copies the config asset and hands the copy the owner widget and OnValueChanged.
 * Each value then spawns a badge, updates the existing one or removes it, depending on the badge
 * system's enabled flag. A badge goes into the owner's layout slot or, when a key or id is given,
 * under a transform found by GetTransformToAttach. Subclasses override that lookup and how such
 * badges are saved and disposed.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Badge spawner which takes the Badge logic and basic function to create a badge. 
    /// This type is used to show a badge on a direct parent of the current widget.
    /// </summary>
    public class BadgeSpawner : MonoBehaviour, IModularLayoutController, IWidgetComponent
    {
        /// <summary>
        /// Describes the badge widget and its parameters; contentInstance is the badge spawned into
        /// the owner's layout, and it is null when none is shown.
        /// </summary>
        [SerializeField, SlotConstrain(typeof(BadgeWidget))]
        protected BadgeWidgetSlotContent BadgeWidget;
        /// <summary>
        /// Template asset; OnInitialized only works on a copy of it.
        /// </summary>
        [SerializeField] private BadgeConfigBase _badgeConfig;
        
        private BadgeConfigBase _badgeInstance;
        protected Widget WidgetOwner;
        /// <summary>
        /// Badge spawned under a transform found by GetTransformToAttach, kept apart from the slot
        /// instance.
        /// </summary>
        private Widget _customBadge;
        private IBadgeSystem _badgeSystem;
        /// <summary>
        /// Resolved on first use and cached afterwards.
        /// </summary>
        private IBadgeSystem BadgeSystem
        {
            get
            {
                if (_badgeSystem == null)
                {
                    _badgeSystem = Systems.Get<IBadgeSystem>();
                }
                return _badgeSystem;
            }
        }
        public ModularLayout ModularLayoutPrefab => GetComponent<Widget>().ModularLayoutPrefab;
        
        protected void Awake()
        {
            // Every spawn path and OnInitialized read WidgetOwner, so Awake must have run first.
            WidgetOwner = GetComponent<Widget>();
        }
        
        protected virtual void OnDestroy()
        {
            // OnDispose runs first, while the config copy still exists for its RemoveListeners
            // call.
            OnDispose();
            if (_badgeInstance != null)
            {
                Destroy(_badgeInstance);
                _badgeInstance = null;
            }
        }

        public virtual void OnInitialized()
        {
            // The copy is made once and reused if OnInitialized runs again after OnDispose.
            if (_badgeInstance == null)
            {
                _badgeInstance = Instantiate(_badgeConfig);
            }
            
            _badgeInstance.AddListeners();
            _badgeInstance.Initialize(WidgetOwner, OnValueChanged);
        }

        public virtual void OnDispose()
        {
            this.Listeners().RemoveAll();
            // This is Unity's object truth test, so a destroyed copy is skipped as well as a
            // missing one.
            if (_badgeInstance)
            {
                _badgeInstance.RemoveListeners();
            }
            DisposeCustomBadge();
        }

        private void OnValueChanged(int newValue)
        {
            // Id -1 marks the single-badge case, which the spawn, update and remove helpers treat
            // as the owner's own badge.
            OnValueChanged(newValue, -1, _customBadge);
        }
        
        protected void OnValueChanged(int newValue, int id, Widget customBadge)
        {
            // Any nonzero value, negatives included, shows a badge, while zero or disabled badges
            // remove it. Example: 3 with no badge spawns one, then 5 updates it, then 0 removes
            // it.
            if (newValue != 0 && BadgeSystem.AreBadgesEnabled)
            {
                // A badge is spawned only when neither a slot badge nor a custom badge exists. If
                // the spawner object is inactive, the value is dropped until the next change.
                if (BadgeWidget.contentInstance == null && customBadge == null)
                {
                    if (gameObject.activeSelf)
                    {
                        SpawnBadgeWidget(newValue, id);
                    }
                }
                else
                {
                    // Keeps the slot badge drawn above its siblings before refreshing it.
                    SetWidgetAsLastSibling(BadgeWidget.contentInstance);
                    // customBadge can be null here; with a negative id UpdateBadgeWidget then
                    // updates the slot badge.
                    UpdateBadgeWidget(newValue, (BadgeWidget)customBadge, id);
                }
            }
            else
            {
                // Also reached when badges are disabled, so shown badges go away on their next
                // value change.
                RemoveBadgeWidget(id);
            }
        }

        private void SpawnBadgeWidget(int newValue, int id = -1)
        {
            // Written before spawning so the new widget reads the value in its InitializeData.
            BadgeWidget.Parameters.BadgeValue = newValue;
            if (BadgeWidget.Parameters.WidgetInSlotWithThisKey == null && id < 0)
            {
                // When nothing is defined in the WidgetInSlotWithThisKey in the BadgeSpawner, the badge instantiate will be a child of itself
                WidgetOwner.SpawnContentInLayout(BadgeWidget, BadgeWidget.Parameters).Then(SetWidgetAsLastSibling);
            }
            else
            {
                // When WidgetInSlotWithThisKey is defined the BadgeSpawner will try to find the Transform with the defined parameter Key, the badge instance will be a child of that transform
                Transform transformToAttach = GetTransformToAttach(id);
                // If no matching transform is found, nothing is spawned, and a later nonzero value
                // tries again.
                if (transformToAttach != null)
                {
                    AssetProvider.GetWidget(BadgeWidget.Content, BadgeWidget.Parameters, transformToAttach).Then(widget =>
                    {
                        // The badge is recorded only once the promise resolves, so a value
                        // arriving in between can find no custom badge yet.
                        SaveBadgeInstance(widget, id);
                    });
                }
            }
        }

        /// <summary>
        /// Returns the first widget under the owner, the owner included, that has text whose
        /// localization key equals WidgetInSlotWithThisKey, or null. This version ignores id.
        /// </summary>
        protected virtual Transform GetTransformToAttach(int id = -1)
        {
            var widgets = WidgetOwner.GetComponentsInChildren<Widget>();
            foreach (var widget in widgets)
            {
                if (widget is IHasText iHasText && iHasText.LocalizationKey == BadgeWidget.Parameters.WidgetInSlotWithThisKey)
                {
                    return widget.transform;
                }
            }
            return null;
        }

        protected virtual void SaveBadgeInstance(Widget customBadge, int id)
        {
            // Keeps a single reference; subclasses can store badges per id instead.
            _customBadge = customBadge;
        }

        private void UpdateBadgeWidget(int newValue, BadgeWidget badge = null, int id = -1)
        {
            // A negative id with no custom badge updates the slot badge; a non-negative id with no
            // badge changes nothing.
            if (badge == null && id < 0)
            {
                BadgeWidget.As<BadgeWidget>().OnUpdateWidget(newValue);
            }
            else if (badge != null)
            {
                badge.OnUpdateWidget(newValue);
            }
        }
        
        private void RemoveBadgeWidget(int id = -1)
        {
            // Only a negative id removes the slot badge, while the custom badge is disposed in
            // both cases.
            if (BadgeWidget.contentInstance != null && id < 0)
            {
                DisposeBadgeWidgetInParent();
            }
            
            DisposeCustomBadge(id, true);
        }
        
        protected virtual void DisposeCustomBadge(int id = -1, bool playAnimation = false)
        {
            // Disposes the saved badge and clears the reference so the next nonzero value spawns a
            // new one.
            if (_customBadge != null)
            {
                if (playAnimation)
                {
                    _customBadge.Dispose();
                    _customBadge = null;
                }
                else
                {
                    _customBadge.Dispose();
                    _customBadge = null;
                }
            }
        }
        
        public RectTransform GetBadgeRectTransform()
        {
            if (BadgeWidget.contentInstance != null)
            {
                // The cast relies on the badge sitting on a RectTransform.
                return (RectTransform) BadgeWidget.contentInstance.gameObject.transform;
            }

            return null;
        }

        protected void DisposeBadgeWidgetInParent(Widget customBadge = null)
        {
            if (BadgeWidget.contentInstance != null)
            {
                // The badge is disposed through the owner that spawned it into its layout.
                WidgetOwner.DisposeSpecificSlotContent(BadgeWidget);
            }
        }

        private static void SetWidgetAsLastSibling(Widget badgeWidget)
        {
            // The badge moves only when it is the first of several siblings, so that it draws over
            // them. With three children, index 0 ends at index 2, while index 1 stays put.
            if (badgeWidget != null &&
                badgeWidget.transform.parent.childCount > 1 &&
                badgeWidget.transform.GetSiblingIndex() == 0)
            {
                badgeWidget.transform.SetAsLastSibling();
            }
        }
    }
}
