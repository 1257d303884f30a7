// Stand-in for the sign-in service: there is no account here, so sign-in always fails.
using System;

namespace QuaroRio.Platform
{
    public static class Services
    {
        public static void SignIn(Action<bool> done)
        {
            done(false);
        }
    }
}
