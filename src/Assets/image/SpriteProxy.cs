/*
 * Caches one Sprite per image path, so repeated requests for the same image decode its bytes only
 * once.
 */
using System.Collections.Generic;
using UnityEngine;
using dorvero.model;

namespace Assets.image {
    public class SpriteProxy : dorvero.BaseClass {
        private readonly Dictionary<string, Sprite> sprites;
    
        public SpriteProxy() {
            sprites = new Dictionary<string, Sprite>();
        }

        public Sprite Sprite(IImage image) {
            // Keyed by path alone, so a file changed under the same path keeps its old sprite.
            if(!sprites.ContainsKey(image.Path)) {
                sprites.Add(image.Path, SpriteFactory.CreateSprite(image.Bytes));
            }
            return sprites[image.Path];
        }
    }
}
