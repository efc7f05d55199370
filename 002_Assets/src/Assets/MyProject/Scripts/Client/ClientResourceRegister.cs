/*
 * Supplies ResourceUtils with three loaders that read a named file as text, as lines or as a
 * stream. In play mode each goes through Resources.Load with the extension stripped; otherwise
 * each reads the path from disk. Each returns null when nothing is found.
 */
using UnityEngine;
using Common;
using System.IO;

public class ClientResouceRegister
{
    public static void Register()
    {
        ResourceUtils.Register(LoadText, LoadLines, GetFileStream);
    }

    public static string LoadText(string fileName)
    {
        if (Application.isPlaying)
        {
            // Resources paths take no extension, so "Config/item.json" is looked up as
            // "Config/item".
            TextAsset asset = Resources.Load<TextAsset>(fileName.Replace(Path.GetExtension(fileName), ""));
            if (asset != null)
            {
                return asset.text;
            }
            return null;
        }

        if (!File.Exists(fileName))
        {
            return null;
        }
        return File.ReadAllText(fileName);
    }

    public static string[] LoadLines(string fileName)
    {
        if (Application.isPlaying)
        {
            TextAsset asset = Resources.Load<TextAsset>(fileName.Replace(Path.GetExtension(fileName), ""));
            if (asset == null)
            {
                return null;
            }
            // Empty lines are dropped here, while File.ReadAllLines below keeps them, so line
            // counts can differ between play mode and editor.
            return asset.text.Split(new string[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        if (!File.Exists(fileName))
        {
            return null;
        }
        return File.ReadAllLines(fileName);
    }

    public static Stream GetFileStream(string fileName)
    {
        if (Application.isPlaying)
        {
            TextAsset asset = Resources.Load<TextAsset>(fileName.Replace(Path.GetExtension(fileName), ""));
            if (asset == null)
            {
                return null;
            }
            return new MemoryStream(asset.bytes);
        }

        if (!File.Exists(fileName))
        {
            return null;
        }
        // Opened for read and write, so the file must be writable; the caller owns the returned
        // stream and must dispose it.
        return new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite);
    }
}
