// Stand-in for the Muneris SDK (ads, offers, billing, messaging): push notifications (callbacks and types only).
using System;

namespace Muneris.PushNotification {
	public interface IPushNotificationCallback {
		void OnGooglePushRegister(string registrationId, GooglePushRegistrationException e);
		void OnGooglePushUnregister(string registrationId, GooglePushRegistrationException e);
		void OnApplePushRegister(string registrationId, ApplePushRegistrationException e);
	}

	public interface IPushMessageCallback {
		void OnPushMessageReceive(PushMessage pushMessage);
	}

	public class PushMessage : Message {
	}

	public class GooglePushRegistrationException : Exception {
		public GooglePushRegistrationException(string message) : base(message) {
		}
	}

	public class ApplePushRegistrationException : Exception {
		public ApplePushRegistrationException(string message) : base(message) {
		}
	}
}
