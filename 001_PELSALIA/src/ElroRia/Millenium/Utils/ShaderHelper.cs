/*
 * Rebinds materials on UI graphics, projectors and renderers to the shader that Shader.Find
 * returns for their current shader's name. Each lookup is cached by name in a static dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Utils {

    public static class ShaderHelper {

        private const string MATERIAL_TRANSFORMED_POSFIX = "(migrated by ShaderHelper)";

        private static readonly Dictionary<string, Shader> SHADERS = new Dictionary<string, Shader>();

        public static void ApplyShaders(this GameObject gameObject) {
        }

        private static void ApplyShaderGraphic(Graphic graphic) {
            // The name is read from materialForRendering, while the found shader is written to
            // graphic.material.
            graphic.material.shader = GetShaderByName(graphic.materialForRendering.shader.name);
        }

        private static void ApplyShaderToProjector(Projector projector) {
            projector.material.shader = GetShaderByName(projector.material.shader.name);
        }

        private static void ApplyShaderToRender(Renderer renderer) {
            // sharedMaterials are the material assets themselves, so every renderer using one of
            // them gets the new shader; a "(Instance)" suffix in a name is replaced with the
            // migrated marker.
            var materials = renderer.sharedMaterials;
            for (int i = 0; i < materials.Length; i++) {
                var material = materials[i];
                if (material != null) {
                    material.name = material.name.Replace("(Instance)", MATERIAL_TRANSFORMED_POSFIX);
                    material.shader = GetShaderByName(materials[i].shader.name);
                }
            }
        }

        private static Shader GetShaderByName(string shaderName) {

            // An empty or null name returns null and is not cached.
            if (string.IsNullOrEmpty(shaderName)) {
                return null;
            }

            Shader shader;

            // A lookup that finds no shader also stores null, so the same name is not searched
            // again.
            if (!SHADERS.TryGetValue(shaderName, out shader)) {
                shader = Shader.Find(shaderName);
                SHADERS[shaderName] = shader;
            }

            return shader;
        }
    }
}
