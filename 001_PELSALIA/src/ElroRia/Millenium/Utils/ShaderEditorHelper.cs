/*
 * When its GameObject wakes, hands that GameObject to ShaderHelper.ApplyShaders.
 */
using UnityEngine;

namespace ElroRia.Millenium.Utils {
    public class ShaderEditorHelper : MonoBehaviour {

        private void Awake() {
            ShaderHelper.ApplyShaders(this.gameObject);
        }

    }
}
