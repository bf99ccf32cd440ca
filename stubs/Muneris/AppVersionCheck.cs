// Stand-in for the Muneris SDK (ads, offers, billing, messaging): the new-version notice.
using UnityEngine;

namespace Muneris.AppVersionCheck {
	public interface IAppVersionCheckCallback {
		void OnNewVersionAvailable(NewAppVersion newAppVersion);
	}

	public class NewAppVersion {
		public bool IsCriticalUpdate { get; set; }

		public void GoToAppStore() {
			Debug.Log("[Muneris] NewAppVersion.GoToAppStore: the app store would open");
		}
	}
}
