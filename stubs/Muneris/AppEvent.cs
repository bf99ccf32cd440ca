// Stand-in for the Muneris SDK (ads, offers, billing, messaging): app events, answered as an ad service with nothing to show.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Muneris.Takeover;

namespace Muneris.AppEvent {
	public static class AppEvents {
		public static void Report(string name) {
			Debug.Log("[Muneris] AppEvents.Report " + name);
			AnswerNoTakeover(name);
		}

		public static void Report(string name, Hashtable parameters) {
			List<string> pairs = new List<string>();
			if (parameters != null) {
				foreach (DictionaryEntry entry in parameters) {
					pairs.Add(entry.Key + "=" + entry.Value);
				}
			}
			Debug.Log("[Muneris] AppEvents.Report " + name + " {" + string.Join(", ", pairs) + "}");
			AnswerNoTakeover(name);
		}

		// The takeover for the event starts, fails for want of an ad, and ends.
		static void AnswerNoTakeover(string name) {
			TakeoverEvent ev = new TakeoverEvent { Name = name };
			TakeoverException exception = new TakeoverException("no takeover available for " + name);
			Muneris.Answer<ITakeoverCallback>(c => c.OnTakeoverRequestStart(ev));
			Muneris.Answer<ITakeoverCallback>(c => c.OnTakeoverFail(ev, exception));
			Muneris.Answer<ITakeoverCallback>(c => c.OnTakeoveRequestEnd(ev));
		}
	}

	public interface IAppEventCallback {
		void OnEvent(string eventName, Hashtable args);
	}
}
