// Stand-in for the Muneris SDK (ads, offers, billing, messaging): app state backup and restore (callback and types only).
using System;

namespace Muneris.AppState {
	public interface IAppStateCallback {
		void OnAppStateBackup(string owner, AppStateBackupException exception);
		void OnAppStateRestore(string owner, AppStateRestoreException exception);
		void OnAppStateConflict(string owner, AppStateConflict appStateConflict);
	}

	// A saved state that differs from the device's.
	public class AppStateConflict {
	}

	public class AppStateBackupException : Exception {
		public AppStateBackupException(string message) : base(message) {
		}
	}

	public class AppStateRestoreException : Exception {
		public AppStateRestoreException(string message) : base(message) {
		}
	}
}
