/*
 * Label dialog that closes itself 1.5 seconds after its bars and label have finished spawning. The
 * coroutine handle is kept so that Dispose can stop a pending close.
 */
namespace ElroRia.Moonshots.Shared
{
    using System.Collections;

    using UnityEngine;

    public class DialogWithLabelAutoclose : DialogWidget<DialogParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Content;

        private Coroutine _coroutine;

        protected override IPromise InitializeData()
        {
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(Content, Content.Parameters)
                )
                .Then(StartAutoClose);
        }

        protected void StartAutoClose()
        {
            _coroutine = StartCoroutine(CloseCoroutine());
        }

        private IEnumerator CloseCoroutine()
        {
            yield return new WaitForSeconds(1.5f);

            // Goes through DialogWidget.Close, so when ShouldCallNegativeOnClose is set, the
            // model's negative action also runs on auto-close.
            Close();
        }

        public override void Dispose()
        {
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }

            base.Dispose();
        }
    }
}
