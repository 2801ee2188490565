/*
 * Data-less event sent once per instruction by TutorialInstruction.End, before its base End runs.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class TutorialInstructionEndedEvent : GameEvent
    {
    }
}
