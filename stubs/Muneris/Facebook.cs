// Stand-in for the Muneris SDK (ads, offers, billing, messaging): Facebook; nobody is ever logged in.
using System;
using System.Collections;

namespace Muneris.Facebook {
	public static class Facebook {
		public static bool IsLoggedIn() {
			return false;
		}
	}

	public interface IFacebookSessionCallback {
		void OnFacebookLogin(FacebookSessionException exception);
		void OnFacebookLogout(FacebookSessionException exception);
	}

	public interface IFacebookDialogCallback {
		void OnFacebookDialogRespond(Hashtable response, Hashtable cargo, FacebookDialogException exception);
	}

	public interface IFacebookApiCallback {
		void OnFacebookApiRespond(Hashtable graphObject, Hashtable cargo, FacebookApiException exception);
	}

	public class FacebookSessionException : Exception {
		public FacebookSessionException(string message) : base(message) {
		}
	}

	public class FacebookDialogException : Exception {
		public FacebookDialogException(string message) : base(message) {
		}
	}

	public class FacebookApiException : Exception {
		public FacebookApiException(string message) : base(message) {
		}
	}
}
