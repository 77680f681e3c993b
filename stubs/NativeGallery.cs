// Stand-in for the NativeGallery plug-in: saves a picture as a PNG file into a folder that stands
// for the device's gallery, taken from the setting GALLERY_FOLDER (default: gallery/ under the
// working directory).
using System;
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    /// <summary>
    /// Writes the texture to &lt;gallery folder&gt;/&lt;album&gt;/&lt;filename&gt;.
    /// </summary>
    public static void SaveImageToGallery(Texture2D image, string album, string filename)
    {
        var folder = Path.Combine(Environment.GetEnvironmentVariable("GALLERY_FOLDER") ?? "gallery", album);
        Directory.CreateDirectory(folder);
        var path = Path.Combine(folder, filename);
        File.WriteAllBytes(path, image.EncodeToPNG());
        Player.Print("picture saved: " + path + " (" + image.width + "x" + image.height + ")");
    }
}
