// Stands in for the Tutela SDK: InitializeWithAPIKey prints the call and raises Initialized.
using System;

namespace Tutela {
    public class FailedToInitializeEventArgs : EventArgs {
    }

    public static class TutelaSDK {
        public static event EventHandler Initialized;
#pragma warning disable CS0067 // never raised here: the stand-in always starts
        public static event EventHandler<FailedToInitializeEventArgs> FailedToInitialize;
#pragma warning restore CS0067

        public static void InitializeWithAPIKey(string apiKey) {
            Console.WriteLine("Tutela: initialize with API key " + apiKey);
            if (Initialized != null) Initialized(null, EventArgs.Empty);
        }
    }
}
