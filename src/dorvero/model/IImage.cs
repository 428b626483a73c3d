/*
 * An image given by a path, which also keys the sprite cache.
 */
namespace dorvero.model {
    public interface IImage {
        string Path { get; }
        byte[] Bytes { get; }
    }
}
