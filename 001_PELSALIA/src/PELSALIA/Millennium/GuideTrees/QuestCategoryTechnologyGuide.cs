namespace PELSALIA.Millennium.GuideTrees
{
    /// <summary>
    /// Step-by-step variant with the same data as the direct guide.
    /// </summary>
    public class QuestCategoryTechnologyGuide : QuestCategoryTechnologyDirectGuide
    {
    }
}
