namespace PELSALIA.Millennium
{
    /// <summary>
    /// badge animation event
    /// </summary>
    public enum BadgeAnimationEventEnum
    {
        ///<value>badge fade out ended</value>
        FadeOutEnd,
        
        ///<value>badge fade in ended</value>
        FadeInEnd
    }
}
