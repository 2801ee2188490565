/*
 * A single tab button. InitializeData wires its button to OnTabClicked and spawns the background,
 * border, title and button; OnInitialized then copies the model's tab prefab and click callback
 * in, which also sets the title text. A click invokes the stored callback with the tab prefab. The
 * Active setter switches between two sets of serialized sprites, colors and text styles, and
 * Dispose sets it back to inactive.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class ScreenTabButton : Widget<ScreenTabButtonParameters>
    {
        #region fields

        public string LastOpenedScreen 
        { 
            get; 
            set; 
        }

        [SerializeField, SlotConstrain(typeof(ImageWidget))
        ] protected ImageSlotContent Background = null;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Border = null;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title = null;

        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent Button = null;

        /// <summary>
        /// The serialized pairs below hold the inactive and active look, and the Active setter
        /// picks one value from each pair.
        /// </summary>
        [SerializeField]
        private Sprite _borderSprite = null;

        [SerializeField]
        private Sprite _borderSpriteActive = null;

        [SerializeField]
        private ColorReference _borderColor = null;

        [SerializeField]
        private ColorReference _borderColorActive = null;

        [SerializeField]
        private ColorReference _backgroundColor = null;

        [SerializeField]
        private ColorReference _backgroundColorActive = null;

        [SerializeField]
        private TextStyleConfig _tabTitleActive = null;

        [SerializeField]
        private TextStyleConfig _tabTitleInactive = null;

        #endregion fields

        #region properties

        /// <summary>
        /// Write-only: it changes the visuals but stores no flag, so the current state cannot be
        /// read back.
        /// </summary>
        public bool Active
        {
            set
            {
                Border.As<ImageWidget>().SetSprite(value ? _borderSpriteActive : _borderSprite);
                Border.As<ImageWidget>().SetColor(value ? _borderColorActive : _borderColor);
                Background.As<ImageWidget>().SetColor(value ? _backgroundColorActive : _backgroundColor);
                Title.As<LabelWidget>().SetTextStyle(value ? _tabTitleActive : _tabTitleInactive);
            }
        }

        public ITabWidget TabPrefab
        {
            get
            {
                return Model.TabPrefab;
            }
            set
            {
                // Writes into the shared Model and refreshes the title text from the prefab's
                // Title.
                Model.TabPrefab = value;
                Title.As<LabelWidget>().SetText(Model.TabPrefab.Title);
            }
        }

        public Action<ITabWidget> TabClicked
        {
			// Only this class reads the callback, through OnTabClicked.
			private get
			{
                return Model.ActivateTabCallback;
            }
            set
            {
                Model.ActivateTabCallback = value;
            }
        }
        #endregion

		#region methods

		protected override IPromise InitializeData()
		{
            // The parameters are set before spawning because SpawnContentInLayout receives them,
            // and the button action is wired here once.
            Button.Parameters.Action = OnTabClicked;
            Border.Parameters.ImageType = Image.Type.Tiled;
            Background.Parameters.ImageType = Image.Type.Tiled;
            Background.Parameters.FillCenter = true;

            return Promise.All(
                SpawnContentInLayout(Background, Background.Parameters), 
                SpawnContentInLayout(Border, Border.Parameters),
                SpawnContentInLayout(Title, Title.Parameters), 
                SpawnContentInLayout(Button, Button.Parameters)
                );
		}

        public override void OnInitialized()
        {
            base.OnInitialized();

            // Applies the model after base.OnInitialized, when the spawned Title label can take
            // the title text.
            ApplyParameters(Model);
        }

        public override void ApplyParameters(ScreenTabButtonParameters parameters)
        {
            // Copies values into the existing Model instead of replacing it;
            // ScreenTabBar.RefreshTabTitles passes a fresh parameters object in this way.
            TabPrefab = parameters.TabPrefab;
            TabClicked = parameters.ActivateTabCallback;
        }

        public void OnTabClicked()
        {
            // A callback must have been set through ApplyParameters or TabClicked, because Invoke
            // on null throws.
            TabClicked.Invoke(TabPrefab);
        }

        /// <summary>
        /// Disposes this gameobject.
        /// </summary>
        public override void Dispose()
        {
            // Puts back the inactive look before the base disposal.
            Active = false;

            base.Dispose();
        }

        /// <summary>
        /// Overrides the title. The next TabPrefab assignment or ApplyParameters call replaces it
        /// with the prefab's Title again.
        /// </summary>
        public void SetTitle(LocalizationKey localizedText)
		{
            Title.As<LabelWidget>().SetText(localizedText);
		}

		#endregion
	}
}
