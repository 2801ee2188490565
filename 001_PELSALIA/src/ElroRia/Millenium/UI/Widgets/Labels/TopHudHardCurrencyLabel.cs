/*
 * Displays a titled resource amount in the top bar and keeps it current by observing the resource
 * model. Initialization fills in the title, colours, icon visibility and current value. After
 * that, each change notification for the same stat id rewrites only the inline amount text.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.UI.Widgets.Labels.Customization;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium.Stats.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.UI.Widgets.Labels
{
    public class TopHudHardCurrencyLabel : Widget<TopHudHardCurrencyLabelParameters>, IObserver<ResourceModel>
    {
        [SerializeField] protected StyledTextMeshProUgui _titleText;
		[SerializeField] protected StyledTextMeshProUgui _inlineText;
		[SerializeField] protected Image _background;
		[SerializeField] protected Image _optionalIcon;

        protected override IPromise InitializeData()
        {
            // A key that converts to true is used directly; otherwise TitleText is looked up
            // through the localization system.
            _titleText.Text = ((bool)Model.TitleTextLocKey ? Model.TitleTextLocKey.Text() : Systems.Get<LocalizationSystem>().Text(Model.TitleText));
            _titleText.Color = Model.TitleTextColor.Value;
            _background.color = Model.BackgroundColor.Value;
            _optionalIcon.gameObject.SetActive(Model.UseIcon);

            // The amount is formatted with ToQuantityString, the same formatting used for later
            // change notifications.
            SetInlineText(Model.ResourceModel.CurrentValue.ToQuantityString());

            return Promise.Resolved();
        }

        public void SetInlineText(string newText)
        {
			_inlineText.Text = newText;
		}

		public void OnObservableChanged(ResourceModel observedObject)
		{
			// Notifications for any other stat are ignored; matching is by PossessedStat id.
			if (observedObject.PossessedStat.Id == Model.ResourceModel.PossessedStat.Id)
			{
				SetInlineText(observedObject.CurrentValue.ToQuantityString());
			}
        }
        
        protected override void AddListeners()
        {
            Model.ResourceModel.AddObserver(this);

            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            // Removal tolerates a missing resource model, but initialization and AddListeners
            // dereference it, so a model must be present before the widget is set up.
            if (Model.ResourceModel != null)
            {
                Model.ResourceModel.RemoveObserver(this);
            }

            base.RemoveListeners();
        }
    }
}
