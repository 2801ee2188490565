/*
 * Dialog with a title bar and an optional action bar whose buttons route to the model's three
 * callbacks. InitializeData wires the bar's buttons to OnAffirmative, OnSecondary and OnNegative
 * and the title bar's close to CloseAction, applies the optional height, then spawns both bars.
 * Each handler runs the model's matching action, if set, and then closes. The public Close goes
 * through CloseAction, so closing from code can also fire the negative action. Subclasses can swap
 * the size config or the action-bar parameters through the virtual getters.
 */
namespace ElroRia.Moonshots.Shared
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Serialization;

    public class DialogWidget<T> : DialogWidgetBase<T>
        where T : IDialogParameters, new()
    {
        [SerializeField]
        protected DialogSizeConfig Size;

        [SerializeField, SlotConstrain(typeof(DialogTitleBar))]
        protected DialogTitleBarSlotContent TitleBar;

        [SerializeField, SlotConstrain(typeof(DialogActionBar))]
        protected DialogActionBarSlotContent ActionBar;

        [SerializeField]
        protected AudioAsset _openSound;

        [SerializeField, FormerlySerializedAs("_callNegativeOnClose"), Tooltip("If set to false and clicking on the 'X' button will only close the dialog not call the OnNegative Action")]
        protected bool ShouldCallNegativeOnClose = true;

        [SerializeField]
        protected bool SpawnActionBar = true;

        protected override IPromise InitializeData()
        {
            DialogActionBarParameters actionBarParameters = GetDialogActionBarParameters();
            // The buttons call these handlers, not the model's actions directly, so every button
            // both runs its callback and closes the dialog.
            actionBarParameters.Affirmative.Action = OnAffirmative;
            actionBarParameters.Secondary.Action = OnSecondary;
            actionBarParameters.Negative.Action = OnNegative;
            TitleBar.Parameters.Close = CloseAction;

            DialogSizeConfig sizeConfig = GetDialogSizeConfig();
            if (sizeConfig != null)
            {
                // Expects a LayoutElement on the first child; the configured height becomes its
                // minimum height.
                transform.GetChild(0).GetComponent<LayoutElement>().minHeight = sizeConfig.Height;
            }

            IPromise actionBarPromise = Promise.Resolved();
            if (SpawnActionBar)
            {
                actionBarPromise = SpawnContentInLayout(ActionBar, actionBarParameters);
            }
            
            // The two bars spawn in parallel; the returned promise settles when both have.
            return Promise.All(SpawnContentInLayout(TitleBar, TitleBar.Parameters), actionBarPromise);
        }

        protected virtual DialogSizeConfig GetDialogSizeConfig()
        {
            return Size;
        }

        protected virtual DialogActionBarParameters GetDialogActionBarParameters()
        {
            return ActionBar.Parameters;
        }

        protected virtual void PlayOpenSound()
        {
            if (_openSound != null)
            {
                Systems.Get<DynamicAudioSystem>().Play(_openSound, false, null, false);
            }
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            PlayOpenSound();
        }

        protected virtual void OnAffirmative()
        {
            if (Model.Affirmative != null)
            {
                Model.Affirmative();
            }

            // Calls base.Close directly because this class's Close leads back into OnNegative when
            // ShouldCallNegativeOnClose is set.
            base.Close();
        }

        protected virtual void OnSecondary()
        {
            if (Model.Secondary != null)
            {
                Model.Secondary();
            }

            base.Close();
        }

        protected virtual void OnNegative()
        {
            if (Model.Negative != null)
            {
                Model.Negative();
            }

            base.Close();
        }

        protected virtual void CloseAction()
        {
            // When set, the close button behaves like the negative button: it runs Model.Negative
            // and then closes.
            if (ShouldCallNegativeOnClose)
            {
                OnNegative();
            }
            else
            {
                base.Close();
            }
        }

        public override void Close()
        {
            CloseAction();
        }

        protected override void OnOverlayClick(OverlayClicked eventData)
        {
            if (ClickOverlayClose)
            {
                OnNegative();
                base.Close();
            }
        }
    }
}
