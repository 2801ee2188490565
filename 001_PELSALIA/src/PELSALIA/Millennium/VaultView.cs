/*
 * Spawns a copy of the assigned visual model under this object at Start, places it at the
 * configured local slot position and applies shaders to it with the helper.
 */
using ElroRia.Millenium.Utils;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class VaultView : MonoBehaviour
    {
        public Vector3 inSlotLocalPosition;
        public GameObject visualModel;

        void Start()
        {
            if (visualModel != null)
            {
                var instObj = Instantiate(visualModel);
                instObj.transform.SetParent(this.gameObject.transform, false);
                instObj.transform.localPosition = inSlotLocalPosition;
                
                ShaderHelper.ApplyShaders(instObj);
            }
        }
    }
}
