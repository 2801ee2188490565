/*
 * Counts the TextMesh's number from startValue up to endValue over countupTime seconds and shows
 * it as prefixText + value + suffixText. A state machine runs on an update handler started in
 * Start. Init resets and moves to Ready, Ready waits for IsRunning or StartCountup, Running
 * interpolates, and Complete holds the final value. The text is rewritten on every tick, whatever
 * the state.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    [RequireComponent(typeof(TextMesh))]
    public class CountupTextMesh : MonoBehaviour {

        public enum CountupStates {
            Init,
            Ready,
            Running,
            Complete
        }

        [SerializeField]
        private int startValue;

        [SerializeField]
        private int endValue = 100;

        [SerializeField]
        private float countupTime = 15;

        [SerializeField]
        private string prefixText;

        [SerializeField]
        private string suffixText = "%";

        private float currentTime; // Current time of update

        private int currentValue; // Current value during update

        private CountupStates countupState;

        private TextMesh myTextMesh;

        private UpdateHandler updateHandler;

        /// <summary>
        /// Setting this to true while in Ready starts the count on the next tick.
        /// </summary>
        public bool IsRunning;

        void Start() {
            myTextMesh = GetComponent<TextMesh>();

            // Start resets the state to Init, so a StartCountup made before Start has run is
            // undone.
            countupState = CountupStates.Init;

            updateHandler = this.CreateUpdateHandler(UpdateCountupMesh);
            updateHandler.StartUpdate();
        }

        void UpdateCountupMesh() {
            switch (countupState) {
                case CountupStates.Init:
                    DoInit();
                    break;
                case CountupStates.Ready:
                    DoReady();
                    break;
                case CountupStates.Running:
                    DoRunning(Time.deltaTime);
                    break;
                case CountupStates.Complete:
                    DoComplete();
                    break;
            }
            PrintValue();
        }

        void DoInit() {
            IsRunning = false;
            currentTime = 0;
            currentValue = startValue;
            countupState = CountupStates.Ready;
        }

        void DoReady() {
            if (IsRunning) {
                countupState = CountupStates.Running;
            }
        }

        void DoRunning(float time) {

            currentTime += time;
            float value = currentValue;

            // Mathf.Lerp clamps its weight to 0..1; with 0, 100 and 15 seconds, 7.5 seconds in
            // gives 50 and the text reads "50%".
            value = Mathf.Lerp(startValue, endValue, GetLerpWeight());

            // Validate Value
            value = Mathf.Clamp(value, startValue, endValue);
            // Because of the flooring, endValue is shown only once the full countupTime has
            // passed.
            currentValue = Mathf.FloorToInt(value);

            if (currentValue >= endValue) {
                countupState = CountupStates.Complete;
            }
        }

        void DoComplete() {

        }

        public void StartCountup() {
            if (countupState != CountupStates.Ready) {
                // Outside Ready the count is reset to startValue first, so calling this after
                // Complete restarts it; DoInit also clears IsRunning, but the state is forced to
                // Running anyway.
                DoInit();
            }
            countupState = CountupStates.Running;
        }

        void PrintValue() {
            myTextMesh.text = BuildString();
        }

        string BuildString() {
            return prefixText + currentValue.ToString() + suffixText;
        }

        float GetLerpWeight() {
            return currentTime / countupTime;
        }

        void OnDestroy() {
            updateHandler.StopUpdate();
        }
    }
}
