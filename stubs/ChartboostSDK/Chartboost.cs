// Stand-in for the ad SDK's Chartboost class and CBLocation: no ad network is reached. A cached ad
// is a blank one kept for its location; closeInterstitial stands for the player closing a shown ad.
using System;
using System.Collections.Generic;

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string _name;

		CBLocation(string name) {
			_name = name;
		}

		public override string ToString() {
			return _name;
		}
	}

	public static class Chartboost {
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		// Nobody clicks a blank ad, so this one is never raised.
#pragma warning disable CS0067
		public static event Action<CBLocation> didClickInterstitial;
#pragma warning restore CS0067
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Func<CBLocation, bool> shouldDisplayInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;

		static readonly HashSet<CBLocation> _cached = new HashSet<CBLocation>();
		static CBLocation _shown;

		public static bool hasInterstitial(CBLocation location) {
			return _cached.Contains(location);
		}

		public static void cacheInterstitial(CBLocation location) {
			_cached.Add(location);
			if (didCacheInterstitial != null) {
				didCacheInterstitial(location);
			}
		}

		/// <summary>
		/// Takes the kept ad and shows it when shouldDisplayInterstitial allows; with none kept it
		/// fails with NoAdFound.
		/// </summary>
		public static void showInterstitial(CBLocation location) {
			if (!_cached.Remove(location)) {
				if (didFailToLoadInterstitial != null) {
					didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
				}
				return;
			}
			if (shouldDisplayInterstitial == null || shouldDisplayInterstitial(location)) {
				_shown = location;
				if (didDisplayInterstitial != null) {
					didDisplayInterstitial(location);
				}
			}
		}

		public static void closeInterstitial() {
			CBLocation location = _shown;
			if (location == null) {
				return;
			}
			_shown = null;
			if (didCloseInterstitial != null) {
				didCloseInterstitial(location);
			}
			if (didDismissInterstitial != null) {
				didDismissInterstitial(location);
			}
		}
	}
}
