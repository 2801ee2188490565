/*
 * Serializable pair of a ratio value and a flag that marks it locked.
 */
namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class RatioSlider
    {
        public float Ratio;
        public bool Locked;
    }
}
