/*
 * Dialog parameters for a teleport confirmation that add whether a consumable is involved and its
 * price. The parameterless constructor fills all three callbacks with empty delegates, so they can
 * be invoked without null checks. The other constructor passes the affirmative and negative
 * callbacks to the base.
 */
using System;
using ElroRia.Moonshots.Shared;

public class TeleportConfirmationDialogParameters : ElroRia.Moonshots.Shared.DialogParameters
{
  public TeleportConfirmationDialogParameters(System.Action affirmative, System.Action negative = null, bool hasConsumable = false, int consumablePrice = 0)
    : base(affirmative, negative)
  {
    this.HasConsumable = hasConsumable;
    this.ConsumablePrice = consumablePrice;
  }

  public TeleportConfirmationDialogParameters()
  {
    base.Affirmative = delegate {};
    base.Secondary = delegate {};
    base.Negative = delegate {};
    this.HasConsumable = false;
    this.ConsumablePrice = 0;
  }

  public bool HasConsumable { get; protected set; }
  public int ConsumablePrice { get; protected set; }
}
