/*
 * Shows one social avatar: SetAttributes turns on the friend or player outline by type, then
 * downloads the image at the given URL. If the download succeeds, the image appears on the child
 * named Avatar, using a new material built from AvatarShader. The outline and empty-avatar
 * children are looked up by name on first access and then cached. SetAttributes is a coroutine, so
 * it only runs when passed to StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BH03SocialAvatar : MonoBehaviour 
{
	public Shader AvatarShader;

	public enum SocialAvatarType
	{
		PLAYER = 0,
		FRIEND = 1
	}
	
	private SocialAvatarType mType;
	private string mImageUrl;

	private Transform mEmptyAvatar;
	public Transform EmptyAvatar
	{
		get 
		{ 
			// The child is cached after the first Find that succeeds; while it is missing, every
			// access searches again and returns null.
			if (mEmptyAvatar == null)
			{
				mEmptyAvatar = transform.Find("EmptyAvatar");
			}
			
			return mEmptyAvatar; 
		}
	}

	private Transform mOutlinePlayer;
	public Transform OutlinePlayer
	{
		get 
		{ 
	    	if (mOutlinePlayer == null)
			{
				mOutlinePlayer = transform.Find("OutlinePlayer");
			}
			
			return mOutlinePlayer; 
		}
	}

	private Transform mOutlineFriend;
	public Transform OutlineFriend
	{
		get 
		{ 
			if (mOutlineFriend == null)
			{
				mOutlineFriend = transform.Find("OutlineFriend");
			}
			
			return mOutlineFriend; 
		}
	}

	public IEnumerator SetAttributes(SocialAvatarType type, string imageUrl)
	{
		mType = type;
		mImageUrl = imageUrl;
		
		if (mType == SocialAvatarType.FRIEND)
		{
			OutlineFriend.gameObject.SetActiveRecursively(true);
			OutlinePlayer.gameObject.SetActiveRecursively(false);
		}
		else if (mType == SocialAvatarType.PLAYER)
		{
			OutlineFriend.gameObject.SetActiveRecursively(false);
			OutlinePlayer.gameObject.SetActiveRecursively(true);
		}

		var uiTexture = transform.Find("Avatar").GetComponent<UITexture>();
		// The avatar stays hidden until the download finishes, and stays hidden if the download
		// reports an error.
		uiTexture.gameObject.SetActiveRecursively(false);

		var www = new WWW(imageUrl);

		www.threadPriority = ThreadPriority.High;

		yield return www;
		
		if (www.error == null)
		{
			uiTexture.gameObject.SetActiveRecursively(true);
			
			uiTexture.material = new Material(AvatarShader);
			uiTexture.material.mainTexture = www.texture;

			uiTexture.MakePixelPerfect();
			
			// This scale replaces the size that MakePixelPerfect just set.
			uiTexture.transform.localScale = new Vector3(55, 55, 1);
		}
	}
}
