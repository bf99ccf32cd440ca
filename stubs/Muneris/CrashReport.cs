// Stand-in for the Muneris SDK (ads, offers, billing, messaging): crash reports (callback only).
namespace Muneris.CrashReport {
	public interface ICrashReportCallback {
		void OnPreviousSessionCrash();
		void OnPreviousCrashDetect();
	}
}
