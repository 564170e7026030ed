// Stand-in for the Google Mobile Ads Unity plugin's Reward (GoogleMobileAds.Api): what a watched video gives.

using System;

namespace GoogleMobileAds.Api
{
	public class Reward : EventArgs
	{
	}
}
