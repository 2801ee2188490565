/*
 * On Start, tints the first Renderer found on this object or its children with the configured
 * colour.
 */
using UnityEngine;

namespace ElroRia.Millenium.Scripts.WorldMap.Effects
{
    public class PlayerBaseTeleportIndicator : MonoBehaviour
    {
        [SerializeField] private Color _correctColor = Color.green;

        private void Start()
        {
            GetComponentInChildren<Renderer>().material.color = _correctColor;
        }
    }
}
