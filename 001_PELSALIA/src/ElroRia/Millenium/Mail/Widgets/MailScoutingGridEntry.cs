/*
 * Renders one scouting grid cell from a parameters object: up to four text lines, an icon sprite
 * and optional icon backgrounds. InitializeData calls RefreshData once, which writes every text,
 * loads the icon and hides the lines that may be empty.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
  public sealed class MailScoutingGridEntryParameters : WidgetParameters
  {
    public string Line0Text;
    public string Line1LeftText;
    public string Line1RightText;
    public string Line2Text;
    public string IconId;
    public bool ShowBackground;

    /// <summary>
    /// The argument order starts with iconId, unlike the order of the fields.
    /// </summary>
    public MailScoutingGridEntryParameters(string iconId, string line0Text, string line1LeftText, string line1RightText, string line2Text, bool showBackground)
    {
      Line0Text = line0Text;
      IconId = iconId;
      Line1LeftText = line1LeftText;
      Line1RightText = line1RightText;
      Line2Text = line2Text;
      ShowBackground = showBackground;
    }

    /// <summary>
    /// Leaves every string null and ShowBackground false.
    /// </summary>
    public MailScoutingGridEntryParameters()
    {
    }
  }

  public sealed class MailScoutingGridEntry : ListEntry<MailScoutingGridEntryParameters>
  {
#pragma warning disable 0649
    [SerializeField] TextMoonshots Line0Text;
    [SerializeField] TextMoonshots Line1LeftText;
    [SerializeField] ImageMoonshots Icon;
    [SerializeField] List<GameObject> IconBackgrounds;
    [SerializeField] TextMoonshots Line1RightText;
    [SerializeField] TextMoonshots Line2Text;
#pragma warning restore 0649

    protected override IPromise InitializeData()
    {
      RefreshData();
      return Promise.Resolved();
    }

    void RefreshData()
    {
      Line0Text.SetText(Model.Line0Text);
      Line1LeftText.SetText(Model.Line1LeftText);
      Line1RightText.SetText(Model.Line1RightText);
      Line2Text.SetText(Model.Line2Text);
      AssetProvider.GetSpriteAndSet(Model.IconId, Icon);

      Line1RightText.gameObject.SetActive(!string.IsNullOrEmpty(Model.Line1RightText));
      Line2Text.gameObject.SetActive(!string.IsNullOrEmpty(Model.Line2Text));
      // Every background object is switched together by the single ShowBackground flag.
      for (int i = 0; i < IconBackgrounds.Count; i++)
      {
        IconBackgrounds[i].SetActive(Model.ShowBackground);
      }
    }
  }
}
