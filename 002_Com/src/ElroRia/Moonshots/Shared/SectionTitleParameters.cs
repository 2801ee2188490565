using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Title parameters with either a sprite or a sprite id.
    /// </summary>
    [Serializable]
    public class SectionTitleParameters : StringParameters
    {
        public Sprite Sprite;

        /// <summary>
        /// Creates a new instance of the <see cref="SectionTitleParameters" /> class.
        /// </summary>
        /// <param name="text">The title text.</param>
        /// <param name="spriteId">The sprite id.</param>
        public SectionTitleParameters(string text, string spriteId = "")
            : base(text)
        {
            // The default is an empty id.
            SpriteId = spriteId;
        }

        public SectionTitleParameters()
        {
            // Keeps SpriteId non-null.
            SpriteId = string.Empty;
        }

        public string SpriteId { get; set; }
    }
}
