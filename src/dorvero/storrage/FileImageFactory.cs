/*
 * Creates a file-backed image for a path without checking that the file exists.
 */
using System.IO;

namespace dorvero.storrage {
    internal class FileImageFactory : BaseFactory {
        public static dorvero.model.IImage CreateImage(string filePath) {
            FileImage img = BaseFactory.Create<FileImage>();
            img.Path = filePath;
            return img;
        }
    }
}
