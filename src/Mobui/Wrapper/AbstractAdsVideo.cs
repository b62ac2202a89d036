using System;

namespace MobUI
{
	public abstract class AbstractAdsVideo
	{
		private Action success;
		private Action fail;

		public Action Success {
			get { return success; }
			set { success = value; }
		}

		public Action Fail {
			get { return fail; }
			set { fail = value; }
		}

		public abstract void ShowVideo();

		public abstract bool HasVideo();
	}
}
