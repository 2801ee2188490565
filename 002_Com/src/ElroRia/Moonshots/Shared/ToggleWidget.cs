/*
 * Wraps a Unity Toggle as a widget with an icon, a background image and a label. Before
 * initialization, the parameters must carry the change handler and toggle group set through
 * SetParameters. InitializeData attaches the handler and spawns the three parts, and OnInitialized
 * joins the group. SetOn recolours the background, plays the click sound and sets the toggle.
 * Dispose undoes the wiring before calling the base.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class ToggleSlotContent : SlotContent
    {
        public ToggleWidgetParameters Parameters ;
    }

    public class ToggleWidget : Widget<ToggleWidgetParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent _icon;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent _backgroundImage;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _label;

        [SerializeField]
        private Toggle _toggle;

        [SerializeField]
        private AudioAsset _clickSound;

        protected override IPromise InitializeData()
        {
            // Reads the handler from the model here, so SetParameters has to come before
            // initialization.
            _toggle.onValueChanged.AddListener(Model.ToggleStateChangedHandler);

            return Promise.All(
                SpawnContentInLayout(_icon, Model.CheckmarkIcon), 
                SpawnContentInLayout(_backgroundImage, Model.BackgroundParameters.Clone()),
                SpawnContentInLayout(_label, Model.ToggleLabel)
                );
        }

        public override void OnInitialized()
        {
            _toggle.group = Model.ToggleGroup;
            _backgroundImage.As<ImageWidget>().SetRaycast(true);
        }

        public void SetOn(bool isOn)
        {
            // The colour is set before isOn, so the listener runs with the background already
            // updated. SetBackgroundColor also plays the click sound on every call, including
            // programmatic ones.
            SetBackgroundColor(isOn);
            _toggle.isOn = isOn;
        }

        public void SetBackgroundColor(bool activeColor)
        {
            // The inactive colour is read from BackgroundParameters, the same parameters the
            // background image was spawned with.
            _backgroundImage.As<ImageWidget>().SetColor(activeColor ? Model.ActiveBackgroundColor : Model.BackgroundParameters.Color);
            Systems.Get<DynamicAudioSystem>().Play(_clickSound);
        }

        public override void Dispose()
        {
            _toggle.onValueChanged.RemoveAllListeners();
            // Listeners are removed first, so resetting isOn to false does not reach the old
            // handler.
            _toggle.isOn = false;
            _backgroundImage.As<ImageWidget>().SetRaycast(false);
            _toggle.group = null;

            base.Dispose();
        }
    }

    [Serializable]
    public class ToggleWidgetParameters : WidgetParameters
    {      
        public LabelParameters ToggleLabel;
        public bool IsOn ;
        
        public ToggleGroup ToggleGroup { get; set; }
        public UnityAction<bool> ToggleStateChangedHandler { get; set; }

        public ImageParameters CheckmarkIcon;
        public ImageParameters BackgroundParameters;
        public ColorReference ActiveBackgroundColor;

        /// <summary>
        /// Stores the handler read in InitializeData and the group read in OnInitialized.
        /// </summary>
        public void SetParameters(UnityAction<bool> stateChangedHandler, ToggleGroup group)
        {
            ToggleStateChangedHandler = stateChangedHandler;
            ToggleGroup = group;
        }
    }
}
