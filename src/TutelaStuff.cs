/*
 * Starts the Tutela SDK once at scene start, first attaching success and failure handlers that do
 * nothing.
 */
using UnityEngine;
using Tutela;

public class TutelaStuff : MonoBehaviour {

	void Start () {
		TutelaSDK.Initialized += delegate(object sender, System.EventArgs e) {
			// SDK Initialized Successfully
		};

		TutelaSDK.FailedToInitialize += delegate(object sender, FailedToInitializeEventArgs e) {
			// SDK failed to initialize
		};

		TutelaSDK.InitializeWithAPIKey("YOUR_TUTELA_API_KEY");
	}
	
}
