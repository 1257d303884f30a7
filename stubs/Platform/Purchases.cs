// Stand-in for the billing service: nothing is bought here, every answer is unpaid unless a test's own call sets paid.
using System;

namespace QuaroRio.Platform
{
    public static class Purchases
    {
        public static bool paid;

        public static void Buy(string product, Action<bool> done)
        {
            done(paid);
        }

        public static void Restore(Action<bool> done)
        {
            done(paid);
        }
    }
}
