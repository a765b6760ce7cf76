using System.IO;
using UnityEngine;

public static class FilePath
{
    /// <summary>
    /// The file of that name in the persistent data folder.
    /// </summary>
    public static string GetDataFilePath(string name)
    {
        return Path.Combine(Application.persistentDataPath, name);
    }
}
