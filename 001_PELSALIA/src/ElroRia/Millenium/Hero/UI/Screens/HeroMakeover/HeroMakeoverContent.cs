/*
 * Pairs a hero model picker with a live 3D preview. Both widgets start on Model.CurrentModel. Each
 * pick goes to the owning screen's callback first, and then the preview is redrawn from the same
 * parameters object it was spawned with.
 */
using Assets.ElroRia.Millenium.Scripts.Hero.UI.Screens.HeroMakeover;
using ElroRia.Millenium.Hero.UI.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hero.UI.Screens.HeroMakeover
{
    public class HeroMakeoverContent : Widget<HeroMakeoverContentParameters>
    {
        private HeroProfile3DModelWidgetParameters _heroProfile3DModelWidgetParameters;
        
		[SerializeField, SlotConstrain(typeof(HeroModelSelect))] protected SlotContent CharacterSelect;
		[SerializeField, SlotConstrain(typeof(HeroProfile3DModelWidget))] protected SlotContent CharacterPreview;
		
        protected override IPromise InitializeData()
        {
	        // The parameters object is kept in a field so that ModelSelected can update it in
	        // place and push it back to the preview.
	        _heroProfile3DModelWidgetParameters = new HeroProfile3DModelWidgetParameters { ProfileModelId = Model.CurrentModel };
	        
	        var heroModelSelectParameters = new HeroModelSelectParameters { CurrentHeroModel = Model.CurrentModel, ModelSelectedAction = ModelSelected } ;
			// Reports the starting model to the owning screen at once, which lets the screen set
			// up its confirm button before the player has made any choice.
			Model.ModelSelected(Model.CurrentModel);		

			return Promise.All(
				SpawnContentInLayout(CharacterSelect, heroModelSelectParameters),
				SpawnContentInLayout(CharacterPreview, _heroProfile3DModelWidgetParameters)
			);
		}

		private void ModelSelected(int model)
		{
			Model.ModelSelected(model);
			// Set(model) changes the stored parameters and hands them back, so the preview always
			// redraws from the same instance.
			CharacterPreview.contentInstance.UpdateData(_heroProfile3DModelWidgetParameters.Set(model));
		}

		public override void Dispose()
		{
			// Clearing the callback drops this widget's link to the owning screen's handler when
			// the content is torn down.
			Model.ModelSelected = null;
			base.Dispose();
		}
	}
}
