// Stand-in for the SocialWorker share plug-in: it logs the post and the image path.
using UnityEngine;

namespace SWorker
{
    public class SocialWorker
    {
        public static void PostTwitter(string message, string imagePath)
        {
            Debug.Log(string.Format("SocialWorker: Twitter post \"{0}\" with image {1}", message, imagePath));
        }
    }
}
