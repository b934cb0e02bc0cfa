// Stand-in for the Google Mobile Ads banner: it reaches no network, keeps whether its banner is shown and says
// so through the engine's log.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdSize { SmartBanner }

	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public bool shown;
		private string text;

		public BannerView(string id, AdSize size, AdPosition position)
		{
			text = "banner " + id + " " + size + " " + position;
		}

		public void LoadAd(AdRequest request)
		{
			shown = true;
			Engine.Say(text + " shown");
		}

		public void Hide()
		{
			shown = false;
			Engine.Say(text + " hidden");
		}

		public void Destroy()
		{
			shown = false;
			Engine.Say(text + " destroyed");
		}
	}
}
