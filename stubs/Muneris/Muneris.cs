// Stand-in for the Muneris SDK (ads, offers, billing, messaging): the kept callbacks and the message types.
using System;
using System.Collections.Generic;

namespace Muneris {
	public static class Muneris {
		// Every callback the game registered, in order.
		private static List<object> callbacks = new List<object>();

		public static void AddCallback(object callback) {
			callbacks.Add(callback);
		}

		public static void RemoveCallback(object callback) {
			callbacks.Remove(callback);
		}

		// Delivers an answer to every kept callback of type T; a copy is walked, so a callback may register or leave meanwhile.
		public static void Answer<T>(Action<T> call) {
			foreach (object callback in callbacks.ToArray()) {
				if (callback is T) {
					call((T)callback);
				}
			}
		}
	}

	// Marks an object as a Muneris callback.
	public interface IMunerisCallback {
	}

	public interface ITextMessageCallback {
		void OnTextMessageReceive(TextMessage textMessage);
	}

	public interface IUntypedMessagecallback {
		void OnUntypedMessageReceive(Message message);
	}

	// A message sent to the app.
	public class Message {
	}

	public class TextMessage : Message {
		public string Text { get; set; }

		// The message's text, or defaultText when it carries none.
		public string GetText(string defaultText) {
			return Text != null ? Text : defaultText;
		}
	}
}
