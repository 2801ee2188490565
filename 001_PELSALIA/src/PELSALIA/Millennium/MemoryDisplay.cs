/*
 * Shows free and total memory from MemoryHelper in a UI Text and tints the background by the free
 * share. It refreshes once in Start and then every _updateInterval through an update handler.
 */
using ElroRia.Moonshots.CoreTracking;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class MemoryDisplay : MonoBehaviour
    {

        static Color GOOD = new Color(0f, 1f, 0f, 0.5f);
        static Color ACCEPTABLE = new Color(1f, 1f, 0f, 0.5f);
        static Color BAD = new Color(1f, 0.5f, 0, 0.5f);
        static Color VERY_BAD = new Color(1f, 0f, 0, 0.5f);

        [SerializeField]
        Text _text;

        [SerializeField]
        Image _background;

        UpdateHandler _updateDisplay;

        [SerializeField]
        float _updateInterval = 10f;

        /// <summary>
        /// {0} receives memfree and {1} receives memtotal.
        /// </summary>
        [SerializeField]
        [Multiline]
        string format = "{0}mb free\n{1}mb total";

        void Start()
        {
            UpdateDisplay();
            // _updateInterval is read only here, so later changes to it have no effect.
            this.CreateUpdateHandler(UpdateDisplay, _updateInterval).StartUpdate();
        }

        void UpdateDisplay()
        {
            MemoryHelper.meminf combinedMem = MemoryHelper.GetMemInfo();
            _text.text = string.Format(format, combinedMem.memfree, combinedMem.memtotal);

            // A zero total counts as 0 free instead of dividing by zero. With 600 free of 1000 the
            // share is 0.6, which shows GOOD; 550 gives ACCEPTABLE, 400 BAD and 200 VERY_BAD.
            float memoryPercent = combinedMem.memtotal > 0 ? (float)combinedMem.memfree / (float)combinedMem.memtotal : 0;

            if ( memoryPercent >= 0.6f )
            {
                _background.color = GOOD;
            }
            else if ( memoryPercent >= 0.5f)
            {
                _background.color = ACCEPTABLE;
            }
            else if (memoryPercent >= 0.3f)
            {
                _background.color = BAD;
            }
            else
            {
                _background.color = VERY_BAD;
            }
        }
    }
}
