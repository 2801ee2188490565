/*
 * Asset that holds anchor min and max, anchored position and pivot; when one is assigned,
 * BadgeWidget.SetPosition copies these values onto its RectTransform.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class BadgePositionConfig : ScriptableObject
    {
        [SerializeField] private Vector2 _anchorMax;
        [SerializeField] private Vector2 _anchorMin;
        [SerializeField] private Vector2 _anchorPosition;
        [SerializeField] private Vector2 _pivot;
        public Vector2 AnchorMax => _anchorMax;
        public Vector2 AnchorMin => _anchorMin;
        public Vector2 AnchorPosition => _anchorPosition;
        public Vector2 Pivot => _pivot;
    }
}
