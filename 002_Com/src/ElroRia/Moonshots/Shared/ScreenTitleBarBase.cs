/*
 * Title bar whose back button sends CloseActiveScreen, which ScreenManager handles by closing the
 * current screen and restoring the previous one. The title comes from the StringParameters model,
 * and callers can replace the title or the back action at runtime.
 */
using System;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Shared
{
    public class ScreenTitleBarBase : Widget<StringParameters>
    {
        protected override IPromise InitializeData()
        {
            Back.SlotParameters.Action = OnBackAction;

			// With a null model the title label keeps its serialized parameters. Otherwise the key
			// string serves as the text when LocKey is set, and the plain Text is used when it is
			// not.
			if( Model != null )
			{
				Title.LabelParameters.LocId = Model.LocKey;
				Title.LabelParameters.Text = Model.LocKey != null ? Model.LocKey.Key : Model.Text;
			}

            return Promise.Resolved();
        }
        
        [SerializeField]
        protected ExpandingButtonSlotContentBehaviour Back = null;
        
        [SerializeField]
        protected LabelSlotContentBehaviour Title = null;        

        private void OnBackAction()
        {
            EventsManager.SendEvent<CloseActiveScreen>(null);
        }

        public void SetTitle(string newTitle)
        {
            Title.As<LabelWidget>().SetText(newTitle);
        }

        public void SetTitle(LocalizationKey locId, params object[] args)
        {
            Title.As<LabelWidget>().SetText(locId, args);
        }

        public void SetBackAction(Action onBack)
        {
            Back.As<ExpandingButton>().SetAction(onBack);
        }
    }

    /// <summary>
    /// Slot behaviour that exposes its serialized SlotParameters through IHasParameters.Parameters.
    /// </summary>
    public class ScreenTitleBarBaseSlotContentBehaviour : SlotContentBehaviour, IHasParameters
    {
        [NonSerialized][SlotConstrain(typeof(IUseWidgetModel<StringParameters>))]
        protected SlotContent SlotContent = null;
        
        public StringParameters SlotParameters = null;
        
        public object Parameters 
        { 
            get 
            { 
                return SlotParameters; 
            } 
        }
    }
}
