// Plain stand-in for the SIS billing service (not rebuilt): it answers unpaid. Nothing in the game or
// the example buys; only a test's own call may add a product id to the record.
using System.Collections.Generic;

namespace SIS
{
    public static class DBManager
    {
        public static readonly HashSet<string> purchased = new HashSet<string>();

        public static bool isPurchased(string productId) => purchased.Contains(productId);
    }
}
