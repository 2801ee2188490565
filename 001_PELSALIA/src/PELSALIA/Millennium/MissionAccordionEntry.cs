/*
 * Shows one mission as an accordion list entry. The entry has a quality-coloured icon, a
 * description, an action button whose look depends on mission state, a speed-up button while the
 * mission runs, and a task progress bar. The progress bar is shown only when the task closest to
 * expiring for the mission's task type has a UniqueIdPerType equal to the mission id.
 * InitializeData, OnInitialized and OnDataChanged each refresh the task lookup, button,
 * description and speed-up button. AddUpdate registers a per-widget progress update, and
 * RemoveUpdate stops it when the task finishes or disappears, or when listeners are removed.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Missions;
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.UI.Widgets.ProgressBars;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
  public class MissionAccordionEntry : ListEntryAccordion<MissionAccordionEntryParameters>
  {
    #region Variables, Constants, Properties
    [SerializeField] [SlotConstrain(typeof(ImageWidget))]
    public ImageSlotContent QualityIcon;

    [SerializeField] [SlotConstrain(typeof(TaskProgressBar))]
    protected SlotContent Progressbar;
    [SerializeField] [SlotConstrain(typeof(ImageWidget))]
    protected ImageSlotContent ProgressbarBorder;
    [SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))]
    protected DefaultButtonSlotContent SpeedUpAction;

    /// <summary>
    /// Indexed by mission quality counted from 1, so quality 1 uses the first colour.
    /// </summary>
    [SerializeField] private List<ColorReference> _qualityColors = new List<ColorReference>();

    [SerializeField] private string _allianceMissionSprite;
    [SerializeField] private string _dailyMissionSprite;

    [SerializeField] private LocalizationKey _dailyMissionDescKey;
    [SerializeField] private LocalizationKey _allianceMissionDescKey;
    
    [SerializeField] private DefaultButtonParameters _collectParameters;
    [SerializeField] private DefaultButtonParameters _defaultParameters;

    /// <summary>
    /// Set as a side effect of GetQualitySprite, which InitializeData calls before
    /// UpdateDescriptionText reads it.
    /// </summary>
    private LocalizationKey DescriptionKey { get; set; }
    private ITask _missionTask;
    private string _taskType;
    private MillenniumTaskSystem _taskSystem;
    /// <summary>
    /// True from the moment AddUpdate starts spawning the bar until RemoveUpdate runs. It blocks a
    /// second registration, and if RemoveUpdate runs during the spawn, the pending registration is
    /// skipped.
    /// </summary>
    private bool _hasUpdateStarted;
    #endregion
    #region UI Methods

    protected override IPromise InitializeData()
    {
      // The task system must be fetched before UpdateMissionTask and SpawnProgressBar use it.
      _taskSystem = Systems.Get<MillenniumTaskSystem>();
      QualityIcon.Parameters.SpriteId = GetQualitySprite();
      QualityIcon.Parameters.Color = GetQualityColor();
      // Sets _taskType, which SpawnProgressBar needs below.
      UpdateMissionTask();

      return Promise.All(
        SpawnContentInLayout(QualityIcon, QualityIcon.Parameters),
        SpawnProgressBar(),
        ShowSpeedUpButton(),
        base.InitializeData());
    }

    public override void OnInitialized()
    {
      UpdateMissionTask();
      SetActionButtonProperties();
      UpdateDescriptionText();
      // The type passed equals the entry's own type, so only the task match decides whether
      // updates start.
      AddUpdate(Model.MissionData.Type);
      // The returned promise is not awaited here; it only matters when a spawn is started.
      ShowSpeedUpButton();
      base.OnInitialized();
    }

    protected override IPromise OnDataChanged()
    {
      UpdateMissionTask();
      SetActionButtonProperties();
      UpdateDescriptionText();
      AddUpdate(Model.MissionData.Type);
      ShowSpeedUpButton();
      return base.OnDataChanged();
    }

    /// <summary>
    /// Always starts from an empty reward list and leaves it empty while the accordion is
    /// collapsed. Rewards are listed only when ShowAccordionContent is true.
    /// </summary>
    public override void UpdateListEntriesParameters()
    {
      EntryList.Parameters.EntriesParameters = new List<object>();

      if (!Model.ShowAccordionContent)
      {
        return;
      }
      
      for (int i = 0; i < Model.MissionData.RewardList.Count; i++)
      {
        // The amount is formatted for display and passed together with the raw amount.
        string consumableAmount = Systems.Get<LocalizationSystem>().Number(Model.MissionData.RewardList[i].Amount);
        OneTimeRewardEntryParameters oneTimeRewardParameter = new OneTimeRewardEntryParameters().Set(Model.MissionData.RewardList[i].WodId, Model.MissionData.RewardList[i].Amount, consumableAmount, null);
        EntryList.Parameters.EntriesParameters.Add(oneTimeRewardParameter);
      }
    }
      #endregion
      #region Helper Methods

      /// <summary>
      /// Also sets DescriptionKey for Alliance and Daily missions; any other type gets an empty
      /// sprite id and leaves DescriptionKey unchanged.
      /// </summary>
      private string GetQualitySprite()
      {
        switch (Model.MissionData.Type)
        {
          case MissionType.Alliance:
            DescriptionKey = _allianceMissionDescKey;
            return _allianceMissionSprite;
          case MissionType.Daily:
            DescriptionKey = _dailyMissionDescKey;
            return _dailyMissionSprite;
        }

        return string.Empty;
      }

      /// <summary>
      /// Treats quality as 1-based: with 3 colours, quality 3 maps to index 2, while quality 4
      /// fails the count check and keeps the icon's current colour, as does an empty list.
      /// </summary>
      private ColorReference GetQualityColor()
      {
        if (_qualityColors.Count > 0 && _qualityColors.Count >= Model.MissionData.Quality)
        {
          return _qualityColors[Model.MissionData.Quality - 1];
        }
        return QualityIcon.Parameters.Color;
      }

      private void SetActionButtonProperties()
      {
        // Hidden only while the mission is Started; in that state the speed-up button takes its
        // place.
        ActionButton.As<DefaultButtonWidget>().Visible = Model.MissionData.State != MissionState.Started;
        switch (Model.MissionData.State)
        {
          // Finished applies the collect parameters, and Started leaves the button parameters
          // unchanged.
          case MissionState.Finished:
            ActionButton.As<DefaultButtonWidget>().ApplyParameters(_collectParameters);
            break;
          case MissionState.Open:
            var widget = ActionButton.As<DefaultButtonWidget>();
            // Enabled only when the missions handler reports no ongoing mission of this type; the
            // inline text shows the mission duration. These writes stay on the serialized field
            // and carry over to later calls.
            bool hasZeroCap = Systems.Get<QuestsSystem>().QuestMissionsHandler.IsNoMissionOngoing(Model.MissionData.Type);
            _defaultParameters.Enabled = hasZeroCap;
            _defaultParameters.OptionalInlineText = Model.MissionData.Duration.ToTimeString();
            widget.ApplyParameters(_defaultParameters);
            break;
        }
      }

      protected override void UpdateComponentsData()
      {
        SetActionButtonProperties();
        EntryList.As<EntryList>().UpdateData(EntryList.Parameters);
        QualityIcon.As<ImageWidget>().SetColor(GetQualityColor());
      }

      private void UpdateDescriptionText()
      {
        // Formats the quality through the VeinQuality affix into a localization key, whose text is
        // inserted into the description key.
        var affix = Systems.Get<IAffixesHolder>().Affixes.VeinQuality.Format(Model.MissionData.Quality);
        string qualityText = Systems.Get<LocalizationSystem>().Text(affix);
          
        UpperText.As<LabelWidget>().SetText(DescriptionKey.Text(qualityText));
      }
    #endregion
      
      #region ButtonMethods
      protected override void OnActionButton()
      {
        // Open sends a start query, Started opens the time-skip screen, and Finished sends a
        // collect event; any other state only reaches the base call.
        switch (Model.MissionData.State)
        {
          case MissionState.Open:
            OnReadyPressed();
            break;
          case MissionState.Started:
            OnStartedPressed();
            break;
          case MissionState.Finished:
            OnFinishedPressed();
            break;
        }
        base.OnActionButton();
      }

      private void OnReadyPressed()
      {
        EventsManager.SendEvent<StartMissionQueryEvent>(new StartMissionQueryEvent().Set(Model.MissionData.Id));
      }

      private void OnFinishedPressed()
      {
        EventsManager.SendEvent<CollectMissionEvent>(new CollectMissionEvent().Set(Model.MissionData.Id));
      }
      
      private void OnStartedPressed()
      {
        OnSpeedUp();
      }

      /// <summary>
      /// Uses the task closest to expiring for the mission's task type; if there is none, no screen
      /// opens.
      /// </summary>
      private void OnSpeedUp()
      {
        var taskType = _taskSystem.ConvertMissionTypeToTaskType(Model.MissionData.Type);
        var task = _taskSystem.GetClosestTaskToExpireByType(taskType);
      
        if (task != null)
        {
          var parameters = new ConsumableUseTimeSkipScreenParameters();
          parameters.Set(task);
          EventsManager.SendEvent<OpenScreen>(new OpenScreen().Set(_taskSystem.TimeSkipScreen.AssetName, parameters));
        }
      }

      /// <summary>
      /// The speed-up button is spawned with OnSpeedUp as its action the first time the mission is
      /// Started. After that it is only shown or hidden.
      /// </summary>
      private IPromise ShowSpeedUpButton()
      {
        if (Model.MissionData.State == MissionState.Started)
        {
          if (SpeedUpAction.contentInstance == null)
          {
            SpeedUpAction.Parameters.Action = OnSpeedUp;
            return SpawnContentInLayout(SpeedUpAction, SpeedUpAction.Parameters);
          }
          else
          {
            SpeedUpAction.As<DefaultButtonWidget>().Visible = true;
          }
        }
        else if (SpeedUpAction.contentInstance != null)
        {
          SpeedUpAction.As<DefaultButtonWidget>().Visible = false;
        }
        
        return Promise.Resolved();
      }
      #endregion
      #region Method
      /// <summary>
      /// Looks up the closest task again and shows the border and bar only when that task belongs
      /// to this mission, spawning the border before the bar. If the task does not match, an
      /// already spawned bar is left as it is.
      /// </summary>
      private IPromise SpawnProgressBar()
      {
        _missionTask = _taskSystem.GetClosestTaskToExpireByType(_taskType);
        if (_missionTask != null && _missionTask.UniqueIdPerType == Model.MissionData.Id)
        {
          if (Progressbar.contentInstance == null)
          {
            return Promise
              .Sequence(() => SpawnContentInLayout(ProgressbarBorder, ProgressbarBorder.Parameters),
                        () => SpawnContentInLayout(Progressbar, GetTaskProgressBarParameters(_missionTask)));
          }
          else
          {
            Progressbar.As<TaskProgressBar>().Visible = true;
            ProgressbarBorder.As<ImageWidget>().Visible = true;
          }
        }

        return Promise.Resolved();
      }
      
      /// <summary>
      /// Returns null when the task does not belong to this mission.
      /// </summary>
      private TaskProgressBarParameters GetTaskProgressBarParameters(ITask missionTask)
      {
        if (missionTask != null && _missionTask.UniqueIdPerType == Model.MissionData.Id)
        {
          return new TaskProgressBarParameters
                 {
                   TaskModel = missionTask,
                   PrimaryDescription = missionTask.PrimaryLabelText,
                   SecondaryDescription = missionTask.SecondaryLabelText,
                   ShowSecondaryProgressBar = false
                 };
        }
        
        return null;
      }
      #endregion
      #region UpdateHelperMethods
      /// <summary>
      /// Caches the task type and the current closest task for the spawn and update methods.
      /// </summary>
      private void UpdateMissionTask()
      {
        _taskType = _taskSystem.ConvertMissionTypeToTaskType(Model.MissionData.Type);
        _missionTask = _taskSystem.GetClosestTaskToExpireByType(_taskType);
      }
      
      /// <summary>
      /// Hides the bar and border, clears _hasUpdateStarted so that a pending AddUpdate callback
      /// skips registering, and unregisters UpdateProgressBar.
      /// </summary>
      private void RemoveUpdate()
      {
        ModularLayoutPrefab.DisableSlot(Progressbar);
        if (Progressbar.contentInstance != null)
        {
          Progressbar.As<TaskProgressBar>().Visible = false;
          ProgressbarBorder.As<ImageWidget>().Visible = false;
        }

        _hasUpdateStarted = false;
        _taskSystem.RemoveTaskWidgetUpdate(UpdateProgressBar);
      }

      /// <summary>
      /// Starts updates only for a matching or Total type, when none has started yet and the
      /// closest task belongs to this mission. Registration waits until the bar has spawned.
      /// </summary>
      private void AddUpdate(MissionType updatedType)
      {
        _missionTask = _taskSystem.GetClosestTaskToExpireByType(_taskType);
        if (updatedType == Model.MissionData.Type || updatedType == MissionType.Total)
        {
          if (_hasUpdateStarted == false && _missionTask != null && _missionTask.UniqueIdPerType == Model.MissionData.Id)
          {
            _hasUpdateStarted = true;  
            SpawnProgressBar().Then(() =>
            {
              if (_hasUpdateStarted)
              {
                _taskSystem.AddTaskWidgetUpdate(UpdateProgressBar);
              }
            });  
          }
        }
      }

      /// <summary>
      /// Pushes fresh parameters to the bar and stops once the task is finished or null.
      /// _missionTask is not looked up again here, so the bar follows the task cached by the last
      /// lookup.
      /// </summary>
      private void UpdateProgressBar()
      {
        Progressbar.As<TaskProgressBar>().UpdateData(GetTaskProgressBarParameters(_missionTask));
        if ((_missionTask != null && _missionTask.IsFinished) || _missionTask == null)
        {
          RemoveUpdate();
        }
      }

      /// <summary>
      /// Stops the progress updates before the base listeners are removed.
      /// </summary>
      protected override void RemoveListeners()
      {
        RemoveUpdate();
        base.RemoveListeners();
      }

      #endregion

  }
}
