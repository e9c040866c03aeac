// Stands in for the app store's billing behind IAPDirector: it prints each purchase asked for and
// answers unpaid. Only the tests (assembly "Tests") can make it answer paid.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace Store {
    public static class Billing {
        internal static bool answerPaid;

        public static bool Purchase(string productId) {
            Console.WriteLine("Billing: purchase of " + productId + " asked: " + (answerPaid ? "paid" : "unpaid"));
            return answerPaid;
        }
    }
}
