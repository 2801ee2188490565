using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// The tutorial highlight over an object of the base or the world map: placed on the target,
    /// scaled up by the padding, and drawn in the forced layer when one is asked for.
    /// </summary>
    public class TutorialWorldHighlight : MonoBehaviour
    {
        [SerializeField]
        private GameObject _anchor;

        private int _defaultLayer = -1;

        public void ShowHighlight(Transform target, ShowHighlightEvent.ForceHighlightLayerType forceLayer, float padding)
        {
            if (_defaultLayer == -1)
            {
                _defaultLayer = gameObject.layer;
            }
            // A layer name the project does not define leaves the highlight in its own layer.
            int layer = forceLayer == ShowHighlightEvent.ForceHighlightLayerType.None ? -1 : LayerMask.NameToLayer(forceLayer.ToString());
            gameObject.layer = layer >= 0 ? layer : _defaultLayer;
            transform.position = target.position;
            transform.localScale = target.lossyScale * (1 + padding);
            gameObject.SetActive(true);
        }

        public GameObject GetAnchor()
        {
            return _anchor;
        }

        public void Disable()
        {
            gameObject.SetActive(false);
        }
    }
}
