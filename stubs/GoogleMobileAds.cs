// Stand-in for the Google Mobile Ads plugin's banner and the ad service behind it: a loaded banner
// prints what it would show.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize (320, 50);

		public readonly int Width, Height;

		public AdSize (int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdSize size;
		readonly AdPosition position;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			size = adSize;
			this.position = position;
		}

		public void LoadAd (AdRequest request)
		{
			Console.WriteLine ("banner: " + size.Width + "x" + size.Height + " at " + position + " for ad unit " + adUnitId);
		}
	}
}
