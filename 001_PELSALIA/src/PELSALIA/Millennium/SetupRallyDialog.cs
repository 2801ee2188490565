/*
 * Dialog for choosing a rally's set-up time before launching it. InitializeData fills in the
 * title, message and accept button, builds one time button per configured rally duration, and
 * records the index of the button pressed. OnAffirmative writes the chosen duration's ID into the
 * march setup model and hands that model to the march setup helper.
 */
using System.Collections.Generic;
using ElroRia.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
  public class SetupRallyDialog : DialogWidget<MarchSetupDialogParameters>
  {
    [SerializeField]
    [SlotConstrain(typeof(LabelWidget))]
    protected LabelSlotContent Message;

    [SerializeField]
    [SlotConstrain(typeof(ControlGroup))]
    protected ControlGroupSlotContent Times;

    [SerializeField]
    protected DefaultButtonParameters DefaultTimeButtonParameters;

    private RallyDurationWod[] _rallyDurations;
    /// <summary>
    /// Index into _rallyDurations; it is reset to 0 on each initialization, so the first duration
    /// is used if no button is pressed.
    /// </summary>
    private int _timeIndex;

    [NotNull]
    [SerializeField]
    private LocalizationKey _acceptKey;

    [NotNull]
    [SerializeField]
    private WorldmapObjectsMetaData _worldmapObjectsMetaData;

    protected override IPromise InitializeData()
    {
      _timeIndex = 0;

      TitleBar.Parameters.TitleFormat = "War Rally";
      Message.Parameters.Text = "Set a start time for your rally";
      ActionBar.Parameters.Affirmative.LocId = _acceptKey;
      ActionBar.Parameters.Affirmative.Action = Model.Affirmative;

      GetTimes();

      Times.Parameters.OnButtonPressed = OnRallyTimeSelected;

      return Promise.All(new List<IPromise>
      {
        base.InitializeData(),
        SpawnContentInLayout(Times, Times.Parameters),
        SpawnContentInLayout(Message, Message.Parameters)
      });
    }

    private void GetTimes()
    {
      // The buttons are built only on the first call; later initializations reuse the cached
      // durations and button list.
      if (_rallyDurations == null)
      {
        _rallyDurations = _worldmapObjectsMetaData.RallyDurations;
        Times.Parameters.ButtonParameters = new List<DefaultButtonParameters>();

        for (int i = 0; i < _rallyDurations.Length; i++)
        {
          var buttonParams = DefaultTimeButtonParameters.Clone();
          var seconds = _rallyDurations[i].SecondsToSetUp;
          // Under an hour shows truncated minutes, otherwise truncated hours: 1800 seconds gives
          // 30 min, 5400 gives 1 hour, and 7200 gives 2 hours.
          if (seconds < 3600)
          {
            var minutes = (int)(seconds / 60f);
            buttonParams.LocalizedText = minutes.ToString();
            buttonParams.OptionalInlineText = "min";
          }
          else
          {
            var hours = (int)(seconds / 3600f);
            buttonParams.LocalizedText = hours.ToString();
            buttonParams.OptionalInlineText = hours > 1 ? "hours" : "hour";
          }

          Times.Parameters.ButtonParameters.Add(buttonParams);
        }
      }
    }

    private void OnRallyTimeSelected(int index)
    {
      _timeIndex = index;
    }

    protected override void OnAffirmative()
    {
      Model.MarchSetupModel.State = MarchSetupState.Init;
      // The index comes from the button list, which was built in the same order as
      // _rallyDurations.
      Model.MarchSetupModel.SetUpTimeId = _rallyDurations[_timeIndex].Id;
      Systems.Get<MarchSystem>().MarchSetupHelper.SetupMarch(Model.MarchSetupModel);

      base.OnAffirmative();
    }
  }
}
