/*
 * Creates a directory, with any missing parents, when it does not already exist.
 */
using System.IO;

public static class cFile
{
    public static void path_EnsureExists(string directoryIn)
    {
        if (!Directory.Exists(directoryIn))
        {
            Directory.CreateDirectory(directoryIn);
        }
    }
}
