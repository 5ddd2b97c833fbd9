// Stand-in for the Heyzap ad SDK's rewarded video. It plays no video: showing a fetched ad reports a completed view
// and then "hide" to the listener; showing with none fetched reports "failed".
using System;

namespace Heyzap {
	public class HZIncentivizedAd {
		public delegate void AdDisplayListener(string state, string tag);

		static AdDisplayListener listener;
		static bool fetched;

		public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

		public static void Fetch() { fetched = true; }

		public static void Show() {
			if (fetched) {
				fetched = false;
				Report("incentivized_result_complete");
				Report("hide");
			} else {
				Report("failed");
			}
		}

		static void Report(string state) {
			Console.WriteLine("[ad] " + state);
			listener?.Invoke(state, "default");
		}
	}
}
