/*
 * Fits a world-map label's text and its background sprite to each other. SetText first fixes the
 * text mesh's character size so that a reference string of nineteen H's would exactly fill
 * MAXIMAL_WIDTH. It then measures the real text at that size and stretches the background
 * horizontally to that width, clamped to the min and max widths and widened by BORDER_FACTOR.
 * GetWidth is the shared measuring routine, also used by the editor gizmos. Because of
 * ExecuteInEditMode, Awake and the gizmos also run in the editor.
 */
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.HUD
{
    [ExecuteInEditMode]
    public class WorldMapTextDisplay : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer _background;
        
        [SerializeField]
        private TextMesh _textMesh;

        private const float MAXIMAL_WIDTH = 1.34f;
        private const float MINIMAL_WIDTH = 0.75f;
        private const float BORDER_FACTOR = 1.06f;
        
        /// <summary>
        /// SetText returns early when the new text equals the current text, so the serialized text
        /// is cleared first to force a full resize on load. Only _textMesh is null-checked;
        /// _background and its sprite must be assigned or SetText throws.
        /// </summary>
        private void Awake()
        {
            if (_textMesh != null)
            {
                var text = _textMesh.text;
                _textMesh.text = string.Empty;
                SetText(text);
            }
        }
        
        /// <summary>
        /// Sums the font advance of each character and scales by characterSize and 0.1. Characters
        /// the font cannot report are skipped and add no width. For example, 10 glyphs of advance
        /// 20 at characterSize 0.05 give 200 * 0.05 * 0.1 = 1.0.
        /// </summary>
        public static float GetWidth(TextMesh mesh)
        {
            var width = 0f;
            for (var i = 0; i < mesh.text.Length; i++)
            {
                var c = mesh.text[i];
            
                CharacterInfo info;
                if ( mesh.font.GetCharacterInfo( c, out info, mesh.fontSize, mesh.fontStyle ) ) {
                    width += info.advance;
                }
            }

            return width * mesh.characterSize * 0.1f;
        }

        /// <summary>
        /// Temporarily swaps in the reference string so AdjustText measures it rather than the real
        /// text, then restores the real text. Only the resulting character size survives the call.
        /// </summary>
        private void SetCharacterSizeByString(string text, TextMesh mesh)
        {
            var textBackup = mesh.text;
            mesh.text = text;
            AdjustText(mesh, MAXIMAL_WIDTH);
            mesh.text = textBackup;
        }

        /// <summary>
        /// Inverts GetWidth: it picks the character size at which the mesh's text measures exactly
        /// desiredWidth. For 19 H's with advance 10 each, 1.34 / (190 * 0.1) ≈ 0.0705. An empty or
        /// unmeasurable text leaves the size unchanged, which avoids a division by zero.
        /// </summary>
        private void AdjustText(TextMesh mesh, float desiredWidth)
        {
            var width = 0f;
            for (var i = 0; i < mesh.text.Length; i++)
            {
                var c = mesh.text[i];
            
                CharacterInfo info;
                if ( mesh.font.GetCharacterInfo( c, out info, mesh.fontSize, mesh.fontStyle ) ) {
                    width += info.advance;
                }
            }

            if (width > 0)
            {
                _textMesh.characterSize = desiredWidth / (width * 0.1f);
            }
        }

        private string RandomText()
        {
            const string capitalLetters = "ABCDEFGHILMNOPQRSTUVWXYZ";
            const string letters = "abcdefghijklmnopqrstuvwxyz";
            const string digits = "0123456789";

            var length = 0;
            var countryCode = Random.Range(0, 2) == 1;
            var names = string.Empty;
            length = 4;
            for (var i = 0; i < length; i++)
            {
                names += capitalLetters[Random.Range(0, capitalLetters.Length)];    
            }
            
            var firstname = string.Empty + capitalLetters[Random.Range(0, capitalLetters.Length)];
            length = Random.Range(9, 10);
            for (var i = 0; i < length; i++)
            {
                firstname += letters[Random.Range(0, letters.Length)];
            }
            
            var id = string.Empty;
            length = Random.Range(5, 6);
            for (var i = 0; i < length; i++)
            {
                id += digits[Random.Range(0, digits.Length)];
            }

            return countryCode ? $"({names}) {firstname}.{id}" : $"{firstname}.{id}";
        }

        /// <summary>
        /// Null or unchanged text is ignored.
        /// </summary>
        public void SetText(string text)
        {
            if (text == null || _textMesh.text.Equals(text))
            {
                return;
            }

            _textMesh.text = text;
            // Sizing by a fixed string gives every label the same glyph size, whatever its own
            // text length.
            SetCharacterSizeByString("HHHHHHHHHHHHHHHHHHH", _textMesh);
            
            // Sprite width converted from pixels to world units; for example, 200 px at 100 pixels
            // per unit gives 2.
            var backgroundSize = _background.sprite.rect.width / _background.sprite.pixelsPerUnit;
            var width = GetWidth(_textMesh);
            // The measured width is clamped to [0.75, 1.34] and divided by the sprite width. For
            // example, a width of 0.5 with a 1-unit sprite gives 0.75, and a scale of 0.75 * 1.06
            // = 0.795.
            var colliderValue = Mathf.Min(Mathf.Max(width, MINIMAL_WIDTH), MAXIMAL_WIDTH) / backgroundSize;
            var scale = colliderValue * BORDER_FACTOR;
            _background.transform.localScale = new Vector3(scale, 1, 1);
        }
        
        /// <summary>
        /// Draws a marker at the text origin, then, in the text's local space, a yellow box of the
        /// measured text width and a blue box of the background's bounds. The matrix is reset
        /// afterwards so later gizmo drawing is not transformed.
        /// </summary>
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(_textMesh.transform.position, 0.01f);
            
            var renderer = _textMesh.GetComponent<Renderer>();
            
            Gizmos.matrix = _textMesh.transform.localToWorldMatrix;

            Gizmos.color = Color.yellow;
            Gizmos.DrawWireCube(Vector3.zero, new Vector3(WorldMapTextDisplay.GetWidth(_textMesh), renderer.bounds.size.y, 0.00001f));
            
            Gizmos.color = Color.blue;
            var rendererLocalSize = _background.bounds.size;
            rendererLocalSize.z = 0.00001f;
            Gizmos.DrawWireCube(Vector3.zero, rendererLocalSize);
            
            Gizmos.matrix = Matrix4x4.identity;
        }
    }
}
