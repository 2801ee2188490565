using UnityEngine;

/// <summary>
/// @ingroup Research
/// @{
/// </summary>

/// <summary>
/// Class that manages the visuals of a node and its requirements in the research tree.
/// </summary>
namespace ElroRia.Millenium.Research.UI.Widgets
{
    /// <summary>
    /// Has no behaviour yet; Start and Update are empty.
    /// </summary>
    public class ResearchTreeResearchWidget : MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {
        }
    }
}
/** @} */ // end of Research
