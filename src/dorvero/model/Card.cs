/*
 * A card with face and back images. It starts face down, since IsFaceUp defaults to false, and
 * Flip toggles which image ActiveImage returns.
 */
namespace dorvero.model {
    public class Card : BaseClass {

        public IImage ActiveImage {
            get {
                return IsFaceUp ? FaceImage : BackImage;
            }
        }

        public bool IsFaceUp {
            get;
            private set;
        }

        public int Id {
            get;
            private set;
        }

        public IImage FaceImage;
        public IImage BackImage;

        public void Flip() {
            IsFaceUp = !IsFaceUp;
        }
    }
}
