/*
 * Button kinds an info box can offer, from Teleport to Shield.
 */
namespace PELSALIA.Millennium
{
    public enum InfoBoxButtonType
    {
        Teleport,
        Attack,
        Rally,
        Reinforce,
        Recruit,
        EnterBase,
        Deliver,
        Occupy,
        Scout,
        Shield,
    }
}
