/*
 * An ImageWidget subclass that adds no members of its own.
 */
namespace ElroRia.Moonshots.Shared
{
    public class TutorialCover : ImageWidget
    {
    }
}
