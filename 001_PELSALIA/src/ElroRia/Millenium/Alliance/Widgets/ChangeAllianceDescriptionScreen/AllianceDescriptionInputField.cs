/*
 * Keeps an editable alliance description in an input field with a character counter, and remembers
 * a separate edited text for each description template the user can show. SpawnText fills the
 * field from the player's alliance, hooks the end-edit and validate callbacks, and resets the
 * store of per-template edits. UpdateDescriptionText and ResetDescription then switch between a
 * stored edit and the template's original text. Each change writes the shown text into the model's
 * validator and reports through Model.OnDescriptionChanged whether the text was edited and whether
 * saving should be allowed.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance;
using ElroRia.Millenium.Alliance.Widgets.CreateAlliance;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.ChangeAllianceDescriptionScreen
{
    public class AllianceDescriptionInputField : AllianceDescriptionSwipe
    {
        /// <summary>
        /// Contains the logic of the InputField, it is a component and it need to be a component cause the Delegate with
        /// ValueChange request it. This component is in the template of the Input
        /// </summary>
        [SerializeField]
        [SlotConstrain(typeof(InputFieldWidget))]
        private InputFieldSlotContent _text;

        /// <summary>
        /// Contains the counter for the elements of the text
        /// </summary>
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _textCounter;

        /// <summary>
        /// Edited text per template index, written by OnEndEdit and removed by ResetDescription; a
        /// missing key means the current template shows its original text.
        /// </summary>
        [SerializeField] private Dictionary<int, string> _editedDescriptions;

        protected override IPromise SpawnText()
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Alliance alliance = Systems.Get<AllianceSystem>().PlayerAlliance;

            // Recreated on every spawn, so edits from an earlier spawn are dropped.
            _editedDescriptions = new Dictionary<int, string>();

            if (alliance != null)
            {
                _text.Parameters.InputFieldText.Text = alliance.AllianceDescription;
                _textCounter.Parameters.LocalizedText = _textCounter.Parameters.LocId.Text(alliance.AllianceDescription.Length,
                    _text.Parameters.CharacterLimit);
                _text.Parameters.OnEndEditAction = OnEndEdit;
                _text.Parameters.OnValidateAction = OnValidateText;
                Model.CreateAllianceValidator.Description = alliance.AllianceDescription;
            }

            return Promise.All(
                SpawnContentInLayout(_text, _text.Parameters),
                SpawnContentInLayout(_textCounter, _textCounter.Parameters)
            );
        }

        protected override void UpdateDescriptionText()
        {
            // Without a stored edit the original text is shown, and Save is reported as available
            // only for templates other than index 0: index 2 sends (false, true), while index 0
            // sends (false, false).
            if (!_editedDescriptions.TryGetValue(CurrentTemplateIndex, out string newValue))
            {
                newValue = GetLocalizedOriginalTextAtIndex();
                Model.OnDescriptionChanged.Invoke(false, CurrentTemplateIndex != 0);
                // The counter is reset to the length of the template text being shown.
                _textCounter.As<LabelWidget>().SetTextRaw(_textCounter.Parameters.LocId.Text(newValue.Length, 
                    _text.Parameters.CharacterLimit));
            }
            else
            {
                Model.OnDescriptionChanged.Invoke(true, true);
            }

            Model.CreateAllianceValidator.Description = newValue;
            _text.As<InputFieldWidget>().InputText = newValue;
        }

        private void OnEndEdit(string value)
        {
            bool firstTimeEditing = !_editedDescriptions.ContainsKey(CurrentTemplateIndex);
            
            // Runs on the first end-edit for this template, or later only when the value differs
            // from the stored edit; a repeated identical value is ignored.
            if (firstTimeEditing == false && _editedDescriptions[CurrentTemplateIndex].Equals(value) == false || firstTimeEditing)
            { 
                // A first edit that equals the original text is still stored but sends no change
                // notice, so Save and Cancel keep their current state.
                if (firstTimeEditing && GetLocalizedOriginalTextAtIndex().Equals(value) == false || firstTimeEditing == false)
                {
                    Model.OnDescriptionChanged.Invoke(true, true);
                }

                _editedDescriptions[CurrentTemplateIndex] = value;
                Model.CreateAllianceValidator.Description = value;
                _text.As<InputFieldWidget>().InputText = value;
                OnValidateText(value);
            }
        }

        private void OnValidateText(string value)
        {
            _textCounter.As<LabelWidget>().SetTextRaw(_textCounter.Parameters.LocId.Text(value.Length, 
                _text.Parameters.CharacterLimit));
        }

        public void ResetDescription()
        {
            if (_editedDescriptions.ContainsKey(CurrentTemplateIndex))
            {
                _editedDescriptions.Remove(CurrentTemplateIndex);
                UpdateDescriptionText();
            }
        }

        private string GetLocalizedOriginalTextAtIndex()
        {
            Com.Elroria.Millennium.Protobuf.Alliance.Alliance alliance = Systems.Get<AllianceSystem>().PlayerAlliance;

            // Index 0 is the alliance's current description; other indices format the template
            // with the alliance name and the leader's name.
            return CurrentTemplateIndex == 0
                ? alliance.AllianceDescription
                : DescriptionTemplates[CurrentTemplateIndex].Text(alliance.AllianceName, alliance.AllianceLeader.Name);
        }
    }
}
