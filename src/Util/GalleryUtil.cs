using UnityEngine;

namespace Zenlavio.Util
{
    public class GalleryUtil
    {
        public static void CopyToGallery(Texture2D texture)
        {
        }
    }
}
