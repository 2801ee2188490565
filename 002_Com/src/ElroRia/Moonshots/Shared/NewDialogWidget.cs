/*
 * Dialog variant that sets SpawnActionBar from the action-bar parameters, so the bar spawns only
 * when at least one of the three buttons has a style. It wires the button handlers, then combines
 * DialogWidget's InitializeData with its own title-bar and action-bar spawns into one promise that
 * settles when all of them have.
 */
namespace ElroRia.Moonshots.Shared
{
    public class NewDialogWidget<T> : DialogWidget<T> where T : DialogParameters, new()
    {
        protected override IPromise InitializeData()
        {
            ActionBar.Parameters.Affirmative.Action = OnAffirmative;
            ActionBar.Parameters.Secondary.Action = OnSecondary;
            ActionBar.Parameters.Negative.Action = OnNegative;
            TitleBar.Parameters.Close = OnNegative;

            IPromise actionBarPromise = Promise.Resolved();

            SpawnActionBar = ActionBar.Parameters.Affirmative.Style != null ||
                              ActionBar.Parameters.Secondary.Style != null ||
                              ActionBar.Parameters.Negative.Style != null;

            if (SpawnActionBar)
            {
                actionBarPromise = SpawnContentInLayout(ActionBar, ActionBar.Parameters);
            }

            return Promise.All(base.InitializeData(), SpawnContentInLayout(TitleBar, TitleBar.Parameters), actionBarPromise);
        }
    }
}
