using UnityEngine;

namespace Assets.image {
    internal class SpriteFactory : dorvero.BaseFactory {
        public static Sprite CreateSprite(byte[] imageData) {
            Texture2D Image_Texture2D = TextureFactory.CreateTexture(imageData);
            // The sprite covers the whole texture, is centred on its pivot and uses 100 pixels per
            // unit.
            Sprite Image_Sprite = Sprite.Create(Image_Texture2D, new Rect(0.0f, 0.0f, Image_Texture2D.width, Image_Texture2D.height), new Vector2(0.5f, 0.5f), 100.0f);
            return Image_Sprite;
        }
    }
}
