/*
 * Data-free event type, sent by AfterUserIsPlayingInstructionReverterDetector when its revert
 * fires.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
  public class RevertTutorialInstructionsAfterUserIsPlayingEvent : GameEvent {}
}
