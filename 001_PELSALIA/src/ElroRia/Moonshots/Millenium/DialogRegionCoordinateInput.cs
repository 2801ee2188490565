/*
 * A dialog body with three input fields for region, X and Y, plus their labels, an instruction and
 * a hidden description label. At setup, Coordinates starts from WorldMapSystem.CurrentCoordinates
 * and the region field is prefilled from it. Every field edit is parsed, clamped and written both
 * into Coordinates and back into the field, so the field always shows the stored value. The owning
 * dialog calls CoordinatesAreValid and then ShowInvalidDescription. Any later edit hides the
 * description again.
 */
namespace ElroRia.Moonshots.Millenium
{
    using ElroRia.Millenium.WorldMap;
    using Shared;
    using UnityEngine;

    public class DialogRegionCoordinateInput : DialogWidgetBase<WidgetParameters>
    {
        [SerializeField, SlotConstrain(typeof(InputFieldWidget))]
        private InputFieldSlotContent _regionInput;
        
        [SerializeField, SlotConstrain(typeof(InputFieldWidget))]
        private InputFieldSlotContent _xCoordinateInput;
        
        [SerializeField, SlotConstrain(typeof(InputFieldWidget))]
        private InputFieldSlotContent _yCoordinateInput;
        
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _regionLabel;
        
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _xCoordinateLabel;
        
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _yCoordinateLabel;
        
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _instruction;
        
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _description;
        
        public WorldMapCoordinates Coordinates { get; private set; }
        
        protected override IPromise InitializeData()
        {
            // Validation callbacks are wired before spawning, so the spawned input widgets receive
            // parameters that already carry them.
            _regionInput.Parameters.OnValidateAction = RegionValueChanged;
            _xCoordinateInput.Parameters.OnValidateAction = XCoordinateValueChanged;
            _yCoordinateInput.Parameters.OnValidateAction = YCoordinateValueChanged;

            _regionInput.Parameters.InputFieldText.Text = Systems.Get<WorldMapSystem>().CurrentCoordinates.RegionId.ToString();
            // X and Y start empty even though Coordinates holds current values.
            // CoordinatesAreValid therefore refuses to confirm until both have been typed.
            _xCoordinateInput.Parameters.InputFieldText.Text = string.Empty;
            _yCoordinateInput.Parameters.InputFieldText.Text = string.Empty;

            Coordinates = Systems.Get<WorldMapSystem>().CurrentCoordinates;

            // All eight children are spawned in parallel; initialization completes only when every
            // spawn promise does.
            return Promise.All(SpawnContentInLayout(_regionLabel, _regionLabel.Parameters),
                SpawnContentInLayout(_xCoordinateLabel, _xCoordinateLabel.Parameters),
                SpawnContentInLayout(_yCoordinateLabel, _yCoordinateLabel.Parameters),
                SpawnContentInLayout(_instruction, _instruction.Parameters),
                SpawnContentInLayout(_description, _description.Parameters),
                SpawnContentInLayout(_regionInput, _regionInput.Parameters),
                SpawnContentInLayout(_xCoordinateInput, _xCoordinateInput.Parameters),
                SpawnContentInLayout(_yCoordinateInput, _yCoordinateInput.Parameters)
            );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            
            // The description is hidden once its label exists and is only shown again by
            // ShowInvalidDescription.
            _description.As<LabelWidget>().Visible = false;
        }

        private void RegionValueChanged(string newValue)
        {
            // The region upper bound is the product RegionsX * RegionsY, and the bound is
            // inclusive through Parse. For example, a 4 by 5 grid clamps an entry of 30 to 20.
            var newRegion = Parse(newValue, Coordinates.RegionId, 0, Systems.Get<WorldMapSystem>().RegionsX * Systems.Get<WorldMapSystem>().RegionsY);
            Coordinates.RegionId = newRegion;

            // The cleaned value is written back and pushed with UpdateData, so invalid text such
            // as letters is replaced by the previous number.
            _regionInput.Parameters.InputFieldText.Text = newRegion.ToString();
            _regionInput.As<InputFieldWidget>().UpdateData(_regionInput.Parameters);
            _description.As<LabelWidget>().Visible = false;
        }

        private void XCoordinateValueChanged(string newValue)
        {
            // X is bounded by RegionWidth and Y below by RegionHeight, both inclusive, with 0 as
            // the minimum.
            var newX = Parse(newValue, Coordinates.X, 0, Systems.Get<WorldMapSystem>().RegionWidth);
            Coordinates.X = newX;
            
            _xCoordinateInput.Parameters.InputFieldText.Text = newX.ToString();
            _xCoordinateInput.As<InputFieldWidget>().UpdateData(_xCoordinateInput.Parameters);
            _description.As<LabelWidget>().Visible = false;
        }

        private void YCoordinateValueChanged(string newValue)
        {
            var newY = Parse(newValue, Coordinates.Y, 0, Systems.Get<WorldMapSystem>().RegionHeight);
            Coordinates.Y = newY;
            
            _yCoordinateInput.Parameters.InputFieldText.Text = newY.ToString();
            _yCoordinateInput.As<InputFieldWidget>().UpdateData(_yCoordinateInput.Parameters);
            _description.As<LabelWidget>().Visible = false;
        }

        /// <summary>
        /// Unparseable input, including empty text, falls back to prev, and the result is then
        /// clamped to [min, max]. For example, with prev 5, min 0 and max 100: "abc" gives 5, "-3"
        /// gives 0 and "250" gives 100.
        /// </summary>
        private int Parse(string newValue, int prev, int min, int max)
        {
            if (!int.TryParse(newValue, out var result))
                result = prev;

            result = Mathf.Clamp(result, min, max);
            
            return result;
        }

        /// <summary>
        /// Returns false when any of the three fields is empty. Otherwise the decision is left to
        /// Coordinates.AreValid().
        /// </summary>
        public bool CoordinatesAreValid()
        {
            if (_xCoordinateInput.Parameters.InputFieldText.Text == string.Empty || 
                _yCoordinateInput.Parameters.InputFieldText.Text == string.Empty || 
                _regionInput.Parameters.InputFieldText.Text == string.Empty)
            {
                return false;
            }
            return Coordinates.AreValid();
        }

        public void ShowInvalidDescription()
        {
            _description.As<LabelWidget>().Visible = true;
        }
    }
}
