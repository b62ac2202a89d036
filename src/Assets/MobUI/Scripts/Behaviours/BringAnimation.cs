/*
 * Slides a UI element between its authored anchor offset and a spot pushed off-screen along
 * Direction, in response to Show, Hide, ShowImmediate and HideImmediate messages. Initialize
 * records both offsets once. The tweens and the immediate versions then report back to the same
 * object by sending ShowAnimationFinish or HideAnimationFinish.
 */
using UnityEngine;

public class BringAnimation : MonoBehaviour {
	public bool awakeHide = true;
	public float Duration = 0.3f;
	public BringDirection Direction;
	
	public bool resetPosition = true;

	public Camera CurrentCamera;

	UIAnchor anchor;
	Vector2 begin;
	Vector2 end;
	
	void Awake(){
		if(awakeHide){
			HideImmediate();
		}
	}
	
	/// <summary>
	/// Tweens back to the recorded on-screen offset. With resetPosition set, it starts from the
	/// off-screen offset rather than from wherever the element is now.
	/// </summary>
	void Show(){
		Initialize();

		if(resetPosition){
			anchor.relativeOffset = end;
		}

		TweenAnchorOffSet tween = TweenAnchorOffSet.Begin(gameObject, Duration, begin);
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "ShowAnimationFinish";
	}
	
	void Hide(){
		Initialize();

		if(resetPosition){
			anchor.relativeOffset = begin;
		}
		
		TweenAnchorOffSet tween = TweenAnchorOffSet.Begin(gameObject, Duration, end);
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "HideAnimationFinish";
	}
	
	void ShowImmediate(){
		Initialize();
		
		UIAnchor anchor = GetComponent<UIAnchor>();
		anchor.relativeOffset = begin;
		gameObject.SendMessage("ShowAnimationFinish", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Jumps straight to the off-screen offset. Sending Update to the anchor applies the new offset
	/// at once instead of on the anchor's next update.
	/// </summary>
	void HideImmediate(){
		Initialize();
		UIAnchor anchor = GetComponent<UIAnchor>();
		anchor.relativeOffset = end;
		anchor.SendMessage("Update", SendMessageOptions.DontRequireReceiver);
		gameObject.SendMessage("HideAnimationFinish", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// The body runs only while anchor is unset, so the offsets are captured once. Example: a LEFT
	/// element with collider width 200 under an 800-pixel-wide camera gets end.x = -(200/800)/2 =
	/// -0.125, while begin keeps the authored offset.
	/// </summary>
	public void Initialize(){
		if(anchor == null){
			BoxCollider bx = GetComponent<BoxCollider>();
			
			anchor = GetComponent<UIAnchor>();
			begin = anchor.relativeOffset;
			end = anchor.relativeOffset;
			
			CurrentCamera = anchor.uiCamera.camera;

			Rect pixelRect = CurrentCamera.pixelRect;
				
			switch(Direction){
			case BringDirection.LEFT:
				end.x = -(bx.size.x/pixelRect.width)/2;
				break;
			case BringDirection.RIGHT:
				end.x = bx.size.x/pixelRect.width/2;
				break;
			case BringDirection.TOP:
				end.y = bx.size.y/pixelRect.height/2;
				break;
			case BringDirection.BOTTOM:
				end.y = -(bx.size.y/pixelRect.height)/2;
				break;
			}
			
			anchor.relativeOffset = end;
		}
	}
}
