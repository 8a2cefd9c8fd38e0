// Stand-in for the app store (billing) behind the game's in-app purchases. There is no store
// here: every purchase is answered unpaid and a restore brings back nothing, unless a test's own
// call has made it pay.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class AppStore
    {
        private static bool pays;
        private static readonly List<string> bought = new List<string>();

        /// <summary>
        /// Asks the store to buy a product; the answer says whether it was paid.
        /// </summary>
        public static void Purchase(string productId, Action<string, bool> onAnswer)
        {
            if (pays)
            {
                bought.Add(productId);
            }
            onAnswer(productId, pays);
        }

        /// <summary>
        /// Asks the store for the products bought before.
        /// </summary>
        public static void RestorePurchases(Action<string[]> onRestored)
        {
            onRestored(bought.ToArray());
        }

        /// <summary>
        /// For tests only: makes the store pay (true) or refuse (false) from now on.
        /// </summary>
        public static void PayForTests(bool paid)
        {
            pays = paid;
            if (!paid)
            {
                bought.Clear();
            }
        }
    }
}
