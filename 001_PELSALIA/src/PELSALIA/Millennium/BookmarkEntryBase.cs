/*
 * Shows one world map bookmark in a list: a type icon, its name and its coordinates.
 * UpdateParameters turns the model's bookmark into slot parameters. InitializeData spawns the
 * three child widgets with those parameters, and OnDataChanged pushes the recomputed values into
 * the spawned widgets through SetSprite and SetText.
 */
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class BookmarkEntryBase : ListEntry<WorldMapBookmarkEntryModel>, IDynamicListEntry
    {
        [SerializeField][SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent _typeIcon;
        [SerializeField][SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _bookmarkName;
        [SerializeField][SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _coordinateLabel;

        private RectTransform _rect;

        /// <summary>
        /// Returns the entry's RectTransform, looked up on first access and cached.
        /// </summary>
        public RectTransform Rect
        {
            get
            {
                if (_rect == null)
                {
                    _rect = GetComponent<RectTransform>();
                }
                return _rect;
            }
        }
        
        protected override IPromise InitializeData()
        {
            UpdateParameters();
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(_typeIcon, _typeIcon.Parameters),
                SpawnContentInLayout(_bookmarkName, _bookmarkName.Parameters),
                SpawnContentInLayout(_coordinateLabel, _coordinateLabel.Parameters)
            );
        }

        private void UpdateParameters()
        {
            _bookmarkName.Parameters.Text = Model.Bookmark.Name;
            _coordinateLabel.Parameters.Text = ((WorldMapCoordinates)Model.Bookmark.WorldMapPosition).DisplayString;
            // The sprite id comes from the lowercased type name: a type named Camp gives
            // bookmark_camp. Each bookmark type therefore needs a sprite under that id.
            _typeIcon.Parameters.SpriteId = string.Format("bookmark_{0}", Model.Bookmark.Type.ToString().ToLower());
        }

        protected override IPromise OnDataChanged()
        {
            UpdateParameters();
            
            _typeIcon.As<ImageWidget>().SetSprite(_typeIcon.Parameters.SpriteId);
            _bookmarkName.As<LabelWidget>().SetText(_bookmarkName.Parameters.Text);
            _coordinateLabel.As<LabelWidget>().SetText(_coordinateLabel.Parameters.Text);
            
            return base.OnDataChanged();
        }
    }
}
