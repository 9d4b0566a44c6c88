/*
 * Saves a texture as a PNG in the app's persistent data folder, with a file name made from the
 * current local time to the second.
 */
using UnityEngine;

namespace Zenlavio.Util
{
    public class GalleryUtil
    {
        public static void CopyToGallery(Texture2D texture)
        {
            byte[] bytes = texture.EncodeToPNG();

            // create a file and write to it
            string fullFileName = Application.persistentDataPath + "/" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
            System.IO.File.WriteAllBytes(fullFileName, bytes);
        }
    }
}
