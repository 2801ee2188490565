/*
 * Actions offered as buttons on a march, such as SpeedUp, Recall and Scout.
 */
namespace PELSALIA.Millennium
{
    public enum MarchButtonType
    {
        SpeedUp,
        ReinforceIntercept,
        Recall,
        Goto,
        Scout,
    }
}
