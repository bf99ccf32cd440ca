// Stand-in for the Muneris SDK (ads, offers, billing, messaging): takeovers (full-screen ads and offer walls); none is ever available.
using System;

namespace Muneris.Takeover {
	public static class Takeovers {
		public static bool ShowBuiltinUI;

		public static TakeoverAvailability CheckAvailability(string name) {
			return new TakeoverAvailability();
		}
	}

	public class TakeoverAvailability {
		public int AvailableCount { get; set; }
	}

	// The app event a takeover answers.
	public class TakeoverEvent {
		public string Name { get; set; }

		public override string ToString() {
			return "TakeoverEvent " + Name;
		}
	}

	public class TakeoverException : Exception {
		public TakeoverException(string message) : base(message) {
		}
	}

	public interface ITakeoverCallback {
		void OnTakeoverRequestStart(TakeoverEvent takeoverEvent);
		void OnTakeoverLoaded(TakeoverEvent takeoverEvent);
		void OnTakeoverDismiss(TakeoverEvent takeoverEvent);
		void OnTakeoverFail(TakeoverEvent takeoverEvent, TakeoverException exception);
		void OnTakeoveRequestEnd(TakeoverEvent takeoverEvent);
	}
}
