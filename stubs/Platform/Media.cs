// Stand-in for the platform's social and store pages: each opens its address through Application.OpenURL.
using UnityEngine;

namespace QuaroRio.Platform
{
    public static class Media
    {
        public static void OpenReview()
        {
            Application.OpenURL("market://details");
        }

        public static void OpenFacebook()
        {
            Application.OpenURL("https://www.facebook.com/");
        }

        public static void OpenTwitter()
        {
            Application.OpenURL("https://twitter.com/");
        }

        public static void OpenInstagram()
        {
            Application.OpenURL("https://www.instagram.com/");
        }

        public static void OpenPublisherFacebook()
        {
            Application.OpenURL("https://www.facebook.com/publisher");
        }

        public static void OpenPublisherTwitter()
        {
            Application.OpenURL("https://twitter.com/publisher");
        }

        public static void OpenPublisherInstagram()
        {
            Application.OpenURL("https://www.instagram.com/publisher");
        }
    }
}
