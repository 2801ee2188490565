/*
 * Holds a subtitle string; the parameterless constructor fills in the literal "Title" as its
 * default.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class QuestDetailsSubTitleParameters : WidgetParameters
    {
        public string Title;
        
        public QuestDetailsSubTitleParameters(string title)
        {
            Title = title;
        }

        public QuestDetailsSubTitleParameters()
        {
            Title = "Title";
        }

    }
}
