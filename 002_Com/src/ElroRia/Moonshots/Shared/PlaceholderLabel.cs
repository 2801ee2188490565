/*
 * Writes the raw Text of PlaceholderLabelParameters into a Unity UI Text without localization,
 * taking the Text from the same GameObject when none is assigned.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
    public class PlaceholderLabel : Widget<PlaceholderLabelParameters>
    {
        [SerializeField] protected Text Label;

        protected override IPromise InitializeData()
        {
            ApplyParameters(Model);
            return Promise.Resolved();
        }

        public override void ApplyParameters(PlaceholderLabelParameters parameters)
        {
            if (Label == null)
            {
                Label = GetComponent<Text>();
            }

            Label.text = parameters.Text;
        }
    }
}
