/*
 * A MonoBehaviour that declares no fields or methods of its own.
 */
using UnityEngine;

namespace ElroRia.Millenium.Utils.Tests
{
    public class QuantityToStringTest : MonoBehaviour
    {

    }
}
