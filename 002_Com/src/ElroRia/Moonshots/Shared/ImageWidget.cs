/*
 * Configures a Unity UI Image from ImageParameters. Type, fill-center, color and aspect settings
 * are applied at once. A sprite named by SpriteId is requested from AssetProvider and set when it
 * arrives. Init and every data change go through SetParameters, and the public setters write both
 * the model and the Image so the two stay in step. Dispose resets the Image to neutral values and
 * drops the model, which also makes late sprite downloads be ignored.
 */
namespace ElroRia.Moonshots.Shared
{
    using UnityEngine;
    using UnityEngine.UI;

    public class ImageWidget : Widget<ImageParameters>
    {
        [SerializeField]
        protected Image CacheImage;

        [SerializeField]
        protected Sprite DefaultSprite;

        /// <summary>
        /// Stays hidden until OnInitialized, so a half-configured image is never shown. Raycasting
        /// stays off; an owner that needs clicks turns it on (ToggleWidget).
        /// </summary>
        protected override IPromise InitializeData()
        {
            Visible = false;

            // Falls back to an Image on the same GameObject when none was assigned in the
            // inspector.
            if (CacheImage == null)
            {
                CacheImage = GetComponent<Image>();
            }

            SetRaycast(false);

            return SetParameters();
        }

        protected virtual IPromise SetParameters()
        {
            var promise = new Promise();
            // A null model value keeps what the Image already has, so an unset type or fill-center
            // is written back unchanged and then stored in the model by SetType.
            SetType(Model.ImageType.HasValue ? Model.ImageType.Value : CacheImage.type, Model.FillCenter.HasValue ? Model.FillCenter.Value : CacheImage.fillCenter);
            SetColor(Model.Color);
            SetPreserveAspect(Model.PreserveAspect);

            // An empty or null SpriteId leaves the current sprite in place.
            if (!string.IsNullOrEmpty(Model.SpriteId))
            {
                GetSpriteAndSet(Model.SpriteId);
            }

            // Resolves right away without waiting for the sprite request, so the sprite can appear
            // after callers see this promise complete.
            promise.Resolve();
            return promise;
        }

        private void GetSpriteAndSet(string spriteId)
        {
            AssetProvider.GetSprite(spriteId).Then(OnSpriteDownloaded, HandleSpriteException);
        }

        private void OnSpriteDownloaded(Sprite downloaded)
        {
            // Applies the sprite only if the model still asks for it, compared by asset name
            // ignoring case. For example, after requesting A and then B, a late A is dropped
            // because SpriteId is now B. A null model after Dispose drops it too.
            if (Model != null && string.Compare(Model.SpriteId, downloaded.name, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                CacheImage.sprite = downloaded;
            }
        }

        private void HandleSpriteException(System.Exception ex)
        {
            Debug.LogWarning(ex, this);
            // A failed request logs a warning with this widget as context and shows DefaultSprite
            // instead.
            CacheImage.sprite = DefaultSprite;
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            Visible = true;
        }

        public Image GetImage()
        {
            return CacheImage;
        }

        public float FillAmount
        {
            get { return CacheImage.fillAmount; }
            set { CacheImage.fillAmount = value; }
        }

        /// <summary>
        /// Sets the sprite at once; the id becomes the sprite's name, so a matching download check
        /// still accepts it.
        /// </summary>
        public void SetSprite(Sprite newSprite)
        {
            Model.Sprite = newSprite;
            Model.SpriteId = newSprite.name;
            CacheImage.sprite = Model.Sprite;
        }

        public void SetSprite(string spriteName)
        {
            Model.SpriteId = spriteName;
            GetSpriteAndSet(spriteName);
        }

        public void SetColor(ColorReference colorRef)
        {
            Model.Color = colorRef;
            CacheImage.color = Model.Color != null ? Model.Color.Value : Color.white;
        }

        /// <summary>
        /// The model is written even while CacheImage is still null, so a later SetParameters
        /// applies these values.
        /// </summary>
        public void SetType(Image.Type newType, bool fillCenter = false)
        {
            Model.ImageType = newType;
            Model.FillCenter = fillCenter;

            if (CacheImage != null)
            {
                CacheImage.type = Model.ImageType.Value;
                CacheImage.fillCenter = Model.FillCenter.Value;
            }
        }

        /// <summary>
        /// Neither the fill method nor the origin is kept in the model. fillAmount starts at 0, so
        /// the image stays empty until FillAmount is set; for example, 0.25 shows a quarter along
        /// the fill method.
        /// </summary>
        public void SetTypeToFill(Image.FillMethod fillMethod = Image.FillMethod.Horizontal, int fillOrigin = 0)
        {
            Model.ImageType = Image.Type.Filled;

            if (CacheImage != null)
            {
                CacheImage.type = Model.ImageType.Value;
                CacheImage.fillMethod = fillMethod;
                CacheImage.fillOrigin = fillOrigin;
                CacheImage.fillAmount = 0;
            }
        }

        public void SetPreserveAspect(bool preserveAspect)
        {
            Model.PreserveAspect = preserveAspect;
            CacheImage.preserveAspect = preserveAspect;
        }

        public void SetRaycast(bool raycastOn)
        {
            CacheImage.raycastTarget = raycastOn;
        }

        public override void Dispose()
        {
            CacheImage.type = Image.Type.Simple;
            CacheImage.fillCenter = false;
            CacheImage.color = Color.white;
            CacheImage.preserveAspect = false;
            CacheImage.sprite = DefaultSprite;
            // Clearing the model makes OnSpriteDownloaded discard any sprite still loading.
            Model = null;

            base.Dispose();
        }

        protected override IPromise OnDataChanged()
        {
            return SetParameters();
        }
    }
}
