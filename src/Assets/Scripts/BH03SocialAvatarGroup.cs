/*
 * Stacks up to three avatars in a column under this object, each one lower by its index times its
 * own collider height; any further avatar is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class BH03SocialAvatarGroup : MonoBehaviour 
{
	private List<BH03SocialAvatar> mSocialAvatars;

	private void Awake()
	{
		mSocialAvatars = new List<BH03SocialAvatar>();
	}

	public void AddSocialAvatar(BH03SocialAvatar avatar)
	{
		if (mSocialAvatars.Count < 3)
		{
			avatar.transform.parent = this.transform;
			
			avatar.transform.localScale = new Vector3(1, 1, 1);
		
			mSocialAvatars.Add(avatar);
			
			ArrangeSocialAvatars();
		}
	}

	private void ArrangeSocialAvatars()
	{
		for (int i = 0; i < mSocialAvatars.Count; i++)
		{
			var avatar = mSocialAvatars[i];
			
			var y = avatar.GetComponent<BoxCollider>().size.y;
			
			// For example, with colliders 60 units tall the avatars sit at y 0, -60 and -120.
			avatar.transform.localPosition = new Vector3(0, -i * y, 0);
		}
	}
}
