/*
 * Turns encoded image bytes into a Sprite that covers the whole texture, pivots at its centre and
 * uses 100 pixels per unit.
 */
using UnityEngine;

namespace Assets.image {
    internal class SpriteFactory : dorvero.BaseFactory {
        public static Sprite CreateSprite(byte[] imageData) {
            Texture2D texture = TextureFactory.CreateTexture(imageData);
            return Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100.0f);
        }
    }
}
