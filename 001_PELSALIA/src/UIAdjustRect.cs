/*
 * Holds inspector-set placeholders, a RectTransform, and top and bottom edges that default to 50,
 * while Awake does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAdjustRect : MonoBehaviour
{ 
    [SerializeField]
    List<GameObject> _placeholders;
    [SerializeField]
    RectTransform _rect;
    [SerializeField]
    float _topEdge = 50f;
    [SerializeField]
    float _bottomEdge = 50f;
    void Awake()
    {
    }
}
