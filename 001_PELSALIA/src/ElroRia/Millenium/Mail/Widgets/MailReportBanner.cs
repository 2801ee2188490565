/*
 * Fills the report banner with a sprite taken from the banner image config for the report header
 * and a result text formatted for the Banner content type. InitializeData and ApplyParameters both
 * look the config up again and call UpdateData, so the banner follows whatever mail the parameters
 * currently hold.
 */
using ElroRia.Millenium.Mail.Config;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using TextLink = PELSALIA.Millennium.TextLink;
#pragma warning disable 0649
using UnityEngine;
#pragma warning restore 0649
using UnityEngine.UI;

namespace ElroRia.Millenium.Mail.Widgets
{
  public sealed class MailReportBanner : Widget<MailDataParameters>
  {
#pragma warning disable 0649
    [SerializeField] ImageMoonshots HeaderBanner;
    [SerializeField] TextMoonshots HeaderResult;
#pragma warning restore 0649

    ReportBannerImageConfig _currentData;

    protected override IPromise InitializeData()
    {
      // The cast requires report mail; any other mail data throws InvalidCastException here.
      _currentData = Systems.Get<MailSystem>().Config.GetReportBannerImageConfig(((IMailReportData)Model.MailData).Header);
      UpdateData();
      return Promise.Resolved();
    }
    public override void ApplyParameters(MailDataParameters parameters)
    {
      base.ApplyParameters(parameters);
      _currentData = Systems.Get<MailSystem>().Config.GetReportBannerImageConfig(((IMailReportData)Model.MailData).Header);
      UpdateData();
    }

    void UpdateData()
    {
      AssetProvider.GetSpriteAndSet(_currentData.BannerSpriteId, HeaderBanner);
      // The text is read from the header again on every update and is formatted with links
      // disabled.
      HeaderResult.SetText(Systems.Get<MailSystem>().GetTextWithFormatting(((IMailReportData)Model.MailData).Header, MailContentType.Banner, TextLink.LinkifyTextType.Disabled));
    }
  }
}
