/*
 * Renders one list entry that advertises the newbie march boost. It picks a delivery or a regular
 * variant of icon, label and boost constant from the march type in its MarchSetupModel. The label
 * shows the boost value for that constant, and the button opens the matching newbie dialog.
 * Parameters are written before the first spawn, then rewritten and pushed to the already spawned
 * child widgets whenever the data changes.
 */
using System;
using ElroRia.Millennium.Buffs;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Assertions;

namespace PELSALIA.Millennium
{
public class MarchBoostEntry : ListEntry<MarchBoostEntryParameters>
{
    [SerializeField, SlotConstrain(typeof(ImageWidget))]
    protected ImageSlotContent Icon;

    [SerializeField, SlotConstrain(typeof(LabelWidget))]
    protected LabelSlotContent TitleText;

    [SerializeField, SlotConstrain(typeof(ExpandingButton))]
    protected ExpandingButtonSlotContent Button;

    [SerializeField] private Sprite _defaultIcon;
    [SerializeField] private Sprite _deliveryIcon;

    [SerializeField] private LocalizationKey _defaultKey;
    [SerializeField] private LocalizationKey _deliveryKey;

    private MillenniumBuffsSystem _buffsSystem;
    private MarchSystem _marchSystem;

    private bool IsDeliveryMarch
    {
        // Evaluated on every access, so it follows the current Model; MarchSystem decides which
        // march types count as deliveries.
        get { return _marchSystem.IsDelivery(Model.MarchSetupModel.MarchType); }
    }

    private int BoostConstant
    {
        // The same id selects both the boost value in the label and the dialog the button opens,
        // so the text and the dialog refer to one constant.
        get { return IsDeliveryMarch ?
                            _buffsSystem.Helper.NewbieBoostDeliveryMarchGameConstantWodId.Id :
                            _buffsSystem.Helper.NewbieBoostMarchGameConstantWodId.Id;
        }
    }

    protected override void Awake()
    {
        _marchSystem = Systems.Get<MarchSystem>();
        _buffsSystem = Systems.Get<MillenniumBuffsSystem>();

        base.Awake();
    }

    protected override IPromise InitializeData()
    {
        Button.Parameters.Action = OnButtonPressed;

        // Runs before the children are spawned below, because each spawn uses the parameters
        // filled here.
        UpdateComponentsParameters();

        return Promise.All(
            base.InitializeData(),
            SpawnContentInLayout(Icon, Icon.Parameters),
            SpawnContentInLayout(TitleText, TitleText.Parameters),
            SpawnContentInLayout(Button, Button.Parameters)
        );
    }
    
    /// <summary>
    /// The resource model is ignored: any observed change re-runs the full refresh, and the
    /// returned promise is discarded.
    /// </summary>
    public void OnObservableChanged(ResourceModel resourceModel)
    {
        OnDataChanged();
    }

    public override void Dispose()
    {
        base.Dispose();
        Model = null;
    }

    protected override IPromise OnDataChanged()
    {
        // Parameters are rebuilt first so that the push to the existing widgets carries the new
        // text and sprite.
        UpdateComponentsParameters();
        UpdateComponentsData();

        return base.OnDataChanged();
    }

    private void OnButtonPressed()
    {
        _buffsSystem.OpenNewbieDialog(BoostConstant);
    }
    private void UpdateComponentsParameters()
    {
        LocalizationKey locKey = IsDeliveryMarch ? _deliveryKey : _defaultKey;
        TitleText.Parameters.LocalizedText = locKey.Text(_buffsSystem.GetNewbieBoostValue(BoostConstant));
        // The sprite is passed by its asset name rather than by the Sprite reference.
        Icon.Parameters.SpriteId = IsDeliveryMarch ? _deliveryIcon.name : _defaultIcon.name;
    }
    private void UpdateComponentsData()
    {
        TitleText.As<LabelWidget>().UpdateData(TitleText.Parameters);
        Icon.As<ImageWidget>().UpdateData(Icon.Parameters);
    }

}

public class MarchBoostEntryParameters : WidgetParameters
{
    public MarchSetupModel MarchSetupModel;
}
}
