/*
 * Ends on the first OpenWidget event whose WidgetId equals the configured asset name. Other
 * widgets are ignored and the listener stays.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/PlayerOpenWidget")]
    public class PlayerOpenWidgetTutorialInstruction : TutorialInstruction
    {
        [SerializeField]
        private AssetReference _screen;

        public override void Begin()
        {
            // There is no check for an already-open widget, so the widget must open after Begin.
            EventsManager.AddListener<OpenWidget>(OnOpenWidget);
        }

        private void OnOpenWidget(OpenWidget eventData)
        {
            if (_screen.AssetName == eventData.WidgetId)
            {
                EventsManager.RemoveListener<OpenWidget>(OnOpenWidget);
                End();
            }
        }
    }
}
