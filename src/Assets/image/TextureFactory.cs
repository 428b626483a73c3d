/*
 * Decodes image bytes into a texture.
 */
using UnityEngine;

namespace Assets.image {
    internal class TextureFactory : dorvero.BaseFactory {
        public static Texture2D CreateTexture(byte[] imageData) {
            // The 1x1 size is only a starting value, because LoadImage resizes the texture to the
            // decoded image.
            Texture2D texture = new Texture2D(1, 1);
            texture.LoadImage(imageData);
            return texture;
        }
    }
}
