/*
 * Builds a card from two image file paths; only the paths are stored, and the bytes are read later
 * when needed.
 */
namespace dorvero.model { 
    internal class CardFactory : BaseFactory {
        public static Card CreateCard(string facePath, string backPath) {
            Card card = BaseFactory.Create<Card>();
            card.FaceImage = dorvero.storrage.FileImageFactory.CreateImage(facePath);
            card.BackImage = dorvero.storrage.FileImageFactory.CreateImage(backPath);
            return card;
        }
    }
}
