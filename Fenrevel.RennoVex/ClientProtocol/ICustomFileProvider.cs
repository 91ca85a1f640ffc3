/*
 * Supplies a file's contents as a sequence of bytes for a given path.
 */
using System.Collections.Generic;

namespace Fenrevel.RennoVex.ClientProtocol
{
    public interface ICustomFileProvider
    {
        IEnumerable<byte> GetFile(string path);
    }
}
