/*
 * Action bar that spawns an optional background and one button for each visible entry in the
 * model's button list. Each visible entry gets its own slot description, copied from the Default
 * template slot and recorded in Buttons, so that buttons can be fetched by position later. The
 * spawns run in sequence. OnDataChanged disposes and clears the recorded slots before spawning
 * again, so the list describes only the current model.
 */
namespace ElroRia.Moonshots.Shared
{
    using System.Collections.Generic;

    using UnityEngine;

    public class GenericActionBar : Widget<GenericActionBarParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected SlotContent Background;

        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget)), HideInInspector]
        protected List<DefaultButtonSlotContent> Buttons;

        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected SlotContent Default;

        protected override IPromise InitializeData()
        {
            return SpawnButtons();
        }

        protected virtual IPromise SpawnButtons()
        {
            var spawnPromises = new List<System.Func<IPromise>>();

            // The background spawns only when it has either a sprite asset or a non-empty sprite
            // id.
            if (Model.Background != null && (Model.Background.Sprite != null ||
                !string.IsNullOrEmpty(Model.Background.SpriteId)))
            {
                spawnPromises.Add(() => SpawnContentInLayout(Background, Model.Background));
            }

            if (Buttons == null)
            {
                Buttons = new List<DefaultButtonSlotContent>();
            }

            for (int i = 0; i < Model.Buttons.Count; i++)
            {
                if (ShouldBeVisible(Model.Buttons[i]))
                {
                    // Only the template's content and slot id are copied, so every button shares
                    // that content while carrying its own model parameters.
                    var slotContent = new DefaultButtonSlotContent
                    {
                        Content = Default.Content,
                        SlotId = Default.SlotId,
                        Parameters = Model.Buttons[i]
                    };

                    Buttons.Add(slotContent);

                    // slotContent is declared inside the loop, so each deferred spawn captures its
                    // own button.
                    spawnPromises.Add(() => SpawnContentInLayout(slotContent,
                        slotContent.Parameters));
                }
            }

            return Promise.Sequence(spawnPromises);
        }
        protected bool ShouldBeVisible(DefaultButtonParameters parameters)
        {
            // Visible means non-null, flagged visible, styled, and with text from either the
            // localization key or the literal text.
            return parameters != null && parameters.Visible &&
                parameters.Style != null &&
                (!string.IsNullOrEmpty(parameters.LocId.Text()) ||
                 !string.IsNullOrEmpty(parameters.LocalizedText));
        }

        public virtual DefaultButtonWidget GetButton(int index)
        {
            // The index counts visible buttons only, because hidden entries never enter Buttons;
            // for example, with entries [hidden, B, C], index 0 returns B.
            return Buttons.Count > index ? Buttons[index].As<DefaultButtonWidget>() : null;
        }

        public List<DefaultButtonWidget> GetAllButtons()
        {
            var buttons = new List<DefaultButtonWidget>();

            for (int i = 0; i < Buttons.Count; i++)
            {
                var button = Buttons[i].As<DefaultButtonWidget>();
                if (button != null)
                {
                    buttons.Add(button);
                }
            }

            return buttons;
        }

        /// <summary>
        /// Old buttons are disposed and removed from the list before respawning.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            for (int i = 0; i < Buttons.Count; i++)
            {
                Buttons[i].Dispose();
            }

            Buttons.Clear();

            return SpawnButtons();
        }

        public override void Dispose()
        {
            if (Buttons != null)
            {
                Buttons.Clear();
            }

            base.Dispose();
        }
    }
}
