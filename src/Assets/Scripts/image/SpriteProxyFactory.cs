/*
 * Lazily builds one shared SpriteProxy, so every caller reuses the same sprite cache.
 */
using Assets.image;

namespace Assets.Scripts.image {
    internal class SpriteProxyFactory : dorvero.BaseFactory {
        private static SpriteProxy instance;
        private static readonly object padlock = new object();

        private SpriteProxyFactory() {}

        public static SpriteProxy SpriteProxyInstance {
            get {
                // The lock keeps two threads from each creating their own proxy.
                lock (padlock) {
                    if (instance == null) {
                        instance = Create<SpriteProxy>();
                    }
                    return instance;
                }
            }
        }
    }
}
