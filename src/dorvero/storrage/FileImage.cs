/*
 * An image backed by a file on disk.
 */
using System.IO;

namespace dorvero.storrage {
    public class FileImage : BaseClass, dorvero.model.IImage {

        public byte[] Bytes {
            // Reads the whole file on every access, and nothing is kept in memory.
            get { return File.ReadAllBytes(Path); }
        }

        public string Path {
            get;
            internal set;
        }
    }
}
