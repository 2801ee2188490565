/*
 * Describes one reward row: the item id, its numeric amount, the amount text the handler formats,
 * and optional source data passed on to the icon parameters; Set fills all four fields and returns
 * this.
 */
namespace PELSALIA.Millennium {
  using ElroRia.Moonshots.Shared;

  public class OneTimeRewardEntryParameters:WidgetParameters {
    public int WodId;
    public double Amount;
    public string AmountLocalizedText;
    public object OriginalData;

    public OneTimeRewardEntryParameters Set(int wodId, double amount, string amountLocalizedText, object originalData = null) {
      WodId = wodId;
      Amount = amount;
      AmountLocalizedText = amountLocalizedText;
      OriginalData = originalData;
      return this;
    }
  }
}
