// Stand-in for the Muneris SDK (ads, offers, billing, messaging): banner ads (callback and types only).
using System;

namespace Muneris.BannerAd {
	public interface IBannerAdCallback {
		void OnBannerAdInit(BannerAdEvent bannerAdEvent);
		void OnBannerAdLoad(BannerAdEvent bannerAdEvent, BannerAdResponse bannerAdResponse);
		void OnBannerAdDismiss(BannerAdEvent bannerAdEvent);
		void OnBannerAdFail(BannerAdEvent bannerAdEvent, BannerAdException e);
	}

	public class BannerAdEvent {
	}

	public class BannerAdResponse {
	}

	public class BannerAdException : Exception {
		public BannerAdException(string message) : base(message) {
		}
	}
}
