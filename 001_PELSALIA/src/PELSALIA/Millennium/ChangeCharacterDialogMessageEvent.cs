/*
 * Event carrying a CharacterMessageDialogParameters value, assigned through Set, which returns the
 * same instance so creating and sending can be chained.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class ChangeCharacterDialogMessageEvent : GameEvent
  {
    public CharacterMessageDialogParameters CharacterMessageDialogParameters { get; private set; }

    public ChangeCharacterDialogMessageEvent Set(CharacterMessageDialogParameters characterMessageDialogParameters)
    {
      this.CharacterMessageDialogParameters = characterMessageDialogParameters;
      return this;
    }
  }
}
