using UnityEngine;

namespace Assets.image {
    internal class TextureFactory : dorvero.BaseFactory {
        public static Texture2D CreateTexture(byte[] imageData) {
            // The 1×1 size is a placeholder. LoadImage resizes the texture to the decoded picture.
            Texture2D Image_Texture2D = new Texture2D(1, 1);
            Image_Texture2D.LoadImage(imageData);
            return Image_Texture2D;
        }
    }
}
