/*
 * Splits the model's visible buttons into rows and spawns each row as its own GenericActionBar
 * from the Default template slot. SpawnLines counts the visible buttons and picks the fewest rows
 * that respect the per-row limit. It then spreads the buttons evenly across those rows and stores
 * the per-row size in _buttonsPerRow, which GetButton uses to map an index to a row and column.
 * OnDataChanged disposes the old rows and rebuilds them, and Dispose resets the row size and
 * forgets the rows.
 */
namespace ElroRia.Moonshots.Shared
{
    using System.Collections.Generic;

    using UnityEngine;

    public class MultilineActionBar : Widget<MultilineActionBarParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected SlotContent Background;

        [SerializeField, SlotConstrain(typeof(GenericActionBar)), HideInInspector]
        protected List<GenericActionBarSlotContent> Lines;

        [SerializeField, SlotConstrain(typeof(GenericActionBar))]
        protected SlotContent Default;

        [SerializeField]
        private int _maxButtonsPerRow = 3;

        private int _buttonsPerRow;

        protected override IPromise InitializeData()
        {
            return SpawnLines();
        }

        protected virtual IPromise SpawnLines()
        {
            // A non-positive model limit is replaced by the serialized default, and that value is
            // written back into the model.
            if (Model.MaxButtonsPerRow <= 0)
            {
                Model.MaxButtonsPerRow = _maxButtonsPerRow;
            }

            // Kept as a float so that the divisions below are not integer divisions and the
            // ceilings can round up.
            float visibleButtonCount = 0;
            for (int i = 0; i < Model.Buttons.Count; i++)
            {
                if (ShouldBeVisible(Model.Buttons[i]))
                {
                    visibleButtonCount++;
                }
            }

            // For example, 7 visible buttons with a limit of 3 give ceil(7/3) = 3 rows and
            // ceil(7/3) = 3 per row, so rows of 3, 3 and 1; 4 buttons give 2 rows of 2 rather than
            // 3 and 1.
            int countLines = Mathf.CeilToInt(visibleButtonCount / Model.MaxButtonsPerRow);
            _buttonsPerRow = Mathf.CeilToInt(visibleButtonCount / countLines);

            var spawnPromises = new List<System.Func<IPromise>>();

            // Background may be null, as in GenericActionBar.
            if (Model.Background != null &&
                (Model.Background.Sprite != null || !string.IsNullOrEmpty(Model.Background.SpriteId)))
            {
                spawnPromises.Add(() => SpawnContentInLayout(Background, Model.Background));
            }

            if (Lines == null)
            {
                Lines = new List<GenericActionBarSlotContent>();
            }

            // i walks the model list across all rows and is never reset, while c counts only the
            // visible buttons added to the current row, so hidden entries are skipped without
            // taking a place.
            for (int i = 0, l = 0; l < countLines && i < Model.Buttons.Count; l++)
            {
                var slotContent = new GenericActionBarSlotContent
                {
                    Content = Default.Content,
                    SlotId = Default.SlotId,
                    Parameters = new GenericActionBarParameters().Set(new List<DefaultButtonParameters>())
                };

                for (int c = 0; c < _buttonsPerRow && i < Model.Buttons.Count; i++)
                {
                    if (ShouldBeVisible(Model.Buttons[i]))
                    {
                        slotContent.Parameters.Buttons.Add(Model.Buttons[i]);
                        c++;
                    }
                }

                Lines.Add(slotContent);

                spawnPromises.Add(() => SpawnContentInLayout(slotContent,
                    slotContent.Parameters));
            }

            return Promise.Sequence(spawnPromises);
        }

        protected bool ShouldBeVisible(DefaultButtonParameters parameters)
        {
            return parameters != null && parameters.Visible && 
                parameters.Style != null &&
                (!string.IsNullOrEmpty(parameters.LocId.Text()) || 
                 !string.IsNullOrEmpty(parameters.LocalizedText));
        }

        public DefaultButtonWidget GetButton(int index)
        {
            int visibleButtonsCount = 0;

            for (int i = 0; i < index && i < Model.Buttons.Count; i++)
            {
                if (ShouldBeVisible(Model.Buttons[i]))
                {
                    visibleButtonsCount++;
                }
            }

            // index is a position in the model list, and only visible entries before it are
            // counted; for example, with [hidden, B, C, D, E] and 3 per row, index 4 counts 3, so
            // E is at row 1, column 0.
            int lineIndex = visibleButtonsCount / _buttonsPerRow;

            return Lines.Count > lineIndex ? Lines[lineIndex].As<GenericActionBar>().GetButton(visibleButtonsCount % _buttonsPerRow) : null;
        }

        public List<DefaultButtonWidget> GetAllButtons()
        {
            var buttons = new List<DefaultButtonWidget>();

            for (int i = 0; i < Lines.Count; i++)
            {
                buttons.AddRange(Lines[i].As<GenericActionBar>().GetAllButtons());
            }

            return buttons;
        }

        /// <summary>
        /// Old rows are disposed and removed from Lines, and SpawnLines adds the new ones.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            for (int i = 0; i < Lines.Count; i++)
            {
                Lines[i].Dispose();
            }

            Lines.Clear();

            return SpawnLines();
        }

        public override void Dispose()
        {
            _buttonsPerRow = 0;

            if (Lines != null)
            {
                Lines.Clear();
            }

            base.Dispose();
        }
    }
}
