/*
 * Declares file storage by file name: saving strings or bytes with a success flag, loading them
 * back, deleting, checking existence, and listing files with or without extensions.
 */
using System.Collections.Generic;

namespace CI.QuickSave.Core.Storage
{
    public interface IFileAccess
    {
        bool SaveString(string filename, string value);
        bool SaveBytes(string filename, byte[] value);
        string LoadString(string filename);
        byte[] LoadBytes(string filename);
        void Delete(string filename);
        bool Exists(string filename);
        IEnumerable<string> Files(bool includeExtensions);
    }
}
