using System;

namespace MobUI
{
	public abstract class AbstractAds
	{
		private bool isShowing;
		private bool isCreated;
		private Action fail;
		private Action succedInterstitial;
		private Action failInterstitial;

		public bool IsShowing {
			get { return isShowing; }
			set { isShowing = value; }
		}

		public bool IsCreated {
			get { return isCreated; }
			set { isCreated = value; }
		}

		public Action Fail {
			get { return fail; }
			set { fail = value; }
		}

		public Action SuccedInterstitial {
			get { return succedInterstitial; }
			set { succedInterstitial = value; }
		}

		public Action FailInterstitial {
			get { return failInterstitial; }
			set { failInterstitial = value; }
		}

		public abstract void ShowBanner();

		public abstract void HideBanner();

		public abstract void ShowInterstitial();

		public abstract void SetType(BHBannerType type);

		public abstract void SetPosition(BHBannerPosition position);
	}
}
