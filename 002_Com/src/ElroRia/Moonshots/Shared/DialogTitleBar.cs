/*
 * Fills a title-label slot and a close-button slot from its parameters. InitializeData copies the
 * localization key, title text and close action into the slot descriptions and decides whether the
 * close button spawns. The SetTitle and SetRichText methods act on the spawned label afterwards
 * and do nothing when the slot yields no LabelWidget.
 */
namespace ElroRia.Moonshots.Shared
{
    public class DialogTitleBar : Widget<DialogTitleBarParameters>
    {
        [UnityEngine.SerializeField]
        protected LabelSlotContentBehaviour Title;

        [UnityEngine.SerializeField]
        protected ExpandingButtonSlotContentBehaviour CloseButton;

        protected override IPromise InitializeData()
        {
            Title.LabelParameters.LocId = Model.LocId;
            Title.LabelParameters.Text = Model.TitleFormat;

            CloseButton.SlotParameters.Action = Model.Close;
            // This only controls spawning; the close action above is stored either way.
            CloseButton.AutoSpawn = Model.HasCloseButton;

            return Promise.Resolved();
        }

        public void SetTitle(string newTitle, params object[] args)
        {
            LabelWidget labelWidget = Title.As<LabelWidget>();
            if (labelWidget)
            {
                labelWidget.SetText(newTitle, args);
            }
        }

        public void SetTitle(string newTitle)
        {
            LabelWidget labelWidget = Title.As<LabelWidget>();
            if (labelWidget)
            {
                labelWidget.SetText(newTitle);
            }
        }
        
        public void SetRichText(bool richText)
        {
            LabelWidget labelWidget = Title.As<LabelWidget>();
            if (labelWidget)
            {
                labelWidget.SetRichText(richText);
            }
        }
    }
}
