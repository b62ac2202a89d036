/*
 * Lays out two popup variants from top to bottom using the data passed to SetData, and sizes their
 * background to fit. Each SetData call looks up named children, hides the buttons, and stacks the
 * title, an optional text box, an optional image grid (UIPopup only) and optional buttons, adding
 * each height to a running total. Finally every placed element is shifted up by half the total, so
 * the stack is centred on the parent's origin. ImageInfo carries one grid cell's sprite name,
 * amount and type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using MobUI.Manager;


/// <summary>
/// Alert variant: its width comes from Width, its two buttons share one row, and an optional
/// onDestroy callback runs when the object is destroyed.
/// </summary>
public class UIAlertPopup : MonoBehaviour {

	public float MinTextBaseHeight;
	public AudioClip ShowPopup;
	public Action<GameObject> OnResume;

	public float Width;

	float height;
	public float Height{
		get{ 
			return height; 
		}
		set{
			height = value; 
		}
	}
	
	UILabel titleLabel;
	Transform baseSprite;
	Transform graveTransform;
	Transform imageTransform;
	
	Transform textTransform;
	UILabel textLabel;
	Transform baseText;
	
	Transform button1;
	Transform button2;
	Action onDestroy;
	
	void Awake(){

	}
	
	void Show(){
		if(ShowPopup != null){
			MobUIMusicManager.Singleton.PlaySound(ShowPopup, 1);
		}
	}

	/// <summary>
	/// Unity passes true when the app pauses and false when it resumes, so OnResume runs on resume.
	/// </summary>
	void OnApplicationPause(bool focus){
		if(!focus){
			if (OnResume!=null){
				OnResume(gameObject);
			}
		}
	}
	
	void OnDestroy(){
		if(onDestroy!=null){
			onDestroy();
		}
	}
	
	public void SetData(string title, string text, string button1Text,  ClickDelegate button1Delegate, 
	                    string button2Text, ClickDelegate button2Delegate, Action onDestroy){
		this.onDestroy = onDestroy;
		CacheElements();
		
		
		// Both buttons start hidden; only those given a label are shown again below.
		button1.gameObject.SetActiveRecursively(false);
		button2.gameObject.SetActiveRecursively(false);	
		titleLabel.text = title;
		textLabel.text = text;
		
		List<Transform> elements = new List<Transform>();
		
		float currentHeight = 0;
		
		float spacing = 25;
		// The alert places its title a full spacing (25) below the top, whereas UIPopup uses half.
		currentHeight += spacing;
		titleLabel.transform.localPosition = new Vector3(0, -currentHeight, -5);
				
		float currentWidth = titleLabel.relativeSize.x*titleLabel.transform.localScale.x;
		
		float maxWidth = 380;
		if(currentWidth > maxWidth){
			// Shrinks the title uniformly to fit 380 units; a width of 475, for example, is scaled
			// by 0.8. The height added below uses the reduced scale.
			titleLabel.transform.localScale *= maxWidth/currentWidth;
		}
		
		currentHeight += spacing/2;
		
		currentHeight += titleLabel.relativeSize.y*titleLabel.transform.localScale.y;
		elements.Add(titleLabel.transform);
		
		
		if(text != null){
			float textOffset = 40;
			float labelHeight = (textLabel.relativeSize.y*textLabel.transform.localScale.y);
			float textHeight = labelHeight + textOffset;
			
			// Example: a label 30 high gives 30 + 40 = 70, which is raised to MinTextBaseHeight if
			// that is larger, say 120.
			textHeight = Mathf.Max(textHeight, MinTextBaseHeight);
			
			textTransform.localPosition = new Vector3(0, -currentHeight, 0);
			baseText.transform.localScale = new Vector3(baseText.transform.localScale.x, textHeight, baseText.transform.localScale.z);
			currentHeight += baseText.transform.localScale.y;
			currentHeight += spacing;
			
			// Continuing that example, dif is 120 - 30 = 90, so the label moves down by 45 inside
			// the text group.
			if(labelHeight + textOffset < textHeight){ //Si el texto es mas pequenio que la caja centrarlo
				float dif = textHeight - labelHeight;
				textLabel.transform.localPosition = new Vector3(0, -dif/2, 0);;
			}
				
			elements.Add(textTransform);
		}
		
		// With both labels present, each button keeps its authored x, so the two sit side by side
		// at buttonsBaseHeight. A lone button1 is centred at x 0.
		bool doubleButton = button1Text!=null && button2Text != null;
		float buttonsBaseHeight = currentHeight;
		
		if(button1Text != null){
			button1.gameObject.SetActiveRecursively(true);
			button1.localPosition = new Vector3(doubleButton?button1.transform.localPosition.x:0, -buttonsBaseHeight, 0);
			button1.GetComponent<PopupClickDelegateBehaviour>().ClickDelegate = button1Delegate;
			UILabel button1Label = button1.Find("Label").GetComponent<UILabel>();
			button1Label.text = button1Text;
			Transform background = button1.Find("Background");
			
			Vector3 scaleVector = background.localScale;
			((BoxCollider)(button1.collider)).size = scaleVector;
			
			// Only button1's height is added, because button2 reuses the same row and adds
			// nothing.
			currentHeight += button1.Find("Background").localScale.y;
			elements.Add(button1);
			
			currentHeight += 10;
		}
		
		if(button2Text != null){
			button2.gameObject.SetActiveRecursively(true);
			button2.localPosition = new Vector3(button2.transform.localPosition.x, -buttonsBaseHeight, 0);
			button2.GetComponent<PopupClickDelegateBehaviour>().ClickDelegate = button2Delegate;
			UILabel button2Label = button2.Find("Label").GetComponent<UILabel>();
			button2Label.text = button2Text;
			Transform background = button2.Find("Background");
			
			Vector3 scaleVector = background.localScale;
			((BoxCollider)button2.collider).size = scaleVector;
			
			elements.Add(button2);
		}
		
		// Adds bottom padding, then moves every element up by half the total. Example: with a
		// total of 300, the title placed at -25 ends at 125.
		currentHeight += 20;
		
		foreach(Transform element in elements){
			element.localPosition += new Vector3(0, currentHeight/2, 0);
		}
		
		// The base sprite is stretched to Width by the final height. The optional Graves piece
		// sits 19 units below its top edge.
		baseSprite.localScale = new Vector3(Width, currentHeight, 1);
		if(graveTransform != null){
			graveTransform.localPosition = new Vector3(0, currentHeight/2 - 19f, 0);
		}
		elements.Clear();
		elements = null;
	}
	
	/// <summary>
	/// Children are looked up by fixed names under this object. SetData dereferences every one
	/// except Graves and Images.
	/// </summary>
	void CacheElements(){
		titleLabel = transform.Find("Title").GetComponent<UILabel>();
		baseSprite = transform.Find("Background/Base");
		graveTransform = transform.Find("Background/Graves");
		
		textTransform = transform.Find("Text");
		textLabel = transform.Find("Text/Label").GetComponent<UILabel>();
		baseText = transform.Find("Text/Base");
		
		button1 = transform.Find("Button1");
		button2 = transform.Find("Button2");
		imageTransform = transform.Find("Images");
	}

}

/// <summary>
/// Describes one image cell for UIPopup: the sprite name, the amount shown in its label (-1 hides
/// the label), and an optional type appended after the amount.
/// </summary>
public class ImageInfo{
	private int _ammount;
	public int Ammount{
		get{return _ammount;}
		set{_ammount = value;}
	}
	private string _imagePath;
	public string ImagePath{ 
		get{ return _imagePath; }
		set{ _imagePath = value; }
	}
	private string _type;
	public string Type{
		get{ return _type; }
		set{ _type = value; }
	}
	
	public ImageInfo(string imagePath="", int ammount = -1, string type = ""){
		_imagePath = imagePath;
		_ammount = ammount;
		_type = type;
	}
}

/// <summary>
/// General popup: it adds an optional image grid between the text and the buttons, stacks its
/// buttons vertically with widths fitted to their labels, uses a fixed 632-unit background, and can
/// show a close button.
/// </summary>
public class UIPopup : MonoBehaviour {
	public GameObject ImagePrefab;

	public float MinTextBaseHeight;
	public AudioClip ShowPopup;

	float height;
	public float Height{
		get{ 
			return height; 
		}
		set{
			height = value; 
		}
	}
	
	UILabel titleLabel;
	Transform baseSprite;
	Transform graveTransform;
	Transform imageTransform;
	
	Transform textTransform;
	UILabel textLabel;
	Transform baseText;
	
	Transform button1;
	Transform button2;
	Transform closeButton;
	
	void Awake(){
	}
	
	/// <summary>
	/// Plays the show sound, then pushes Update and LateUpdate through every child at once, so
	/// anchors and widgets reposition immediately instead of on the next frame.
	/// </summary>
	void Show(){
		MobUIMusicManager.Singleton.PlaySound(ShowPopup, 1);
		BroadcastMessage("Update", SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("LateUpdate");
	}
	
	public void SetData(string title, string text, string button1Text,  ClickDelegate button1Delegate, string button2Text, 
	                    ClickDelegate button2Delegate, List<ImageInfo> images, bool close){
		CacheElements();
		
		
		button1.gameObject.SetActiveRecursively(false);
		button2.gameObject.SetActiveRecursively(false);	
		closeButton.gameObject.SetActiveRecursively(false);
		titleLabel.text = title;
		textLabel.text = text;
		
		List<Transform> elements = new List<Transform>();
		
		float currentHeight = 0;
		
		float spacing = 25;
		currentHeight += spacing/2;
		titleLabel.transform.localPosition = new Vector3(0, -currentHeight, -5);
		
		float currentWidth = titleLabel.relativeSize.x*titleLabel.transform.localScale.x;
		
		float maxWidth = 380;
		if(currentWidth > maxWidth){
			titleLabel.transform.localScale *= maxWidth/currentWidth;
		}
		
		currentHeight += spacing/2;
		
		currentHeight += titleLabel.relativeSize.y*titleLabel.transform.localScale.y;
		elements.Add(titleLabel.transform);
		
		
		if(text != null){
			float textOffset = 40;
			float labelHeight = (textLabel.relativeSize.y*textLabel.transform.localScale.y);
			float textHeight = labelHeight + textOffset;
			
			textHeight = Mathf.Max(textHeight, MinTextBaseHeight);
			
			textTransform.localPosition = new Vector3(0, -currentHeight, 0);
			baseText.transform.localScale = new Vector3(baseText.transform.localScale.x, textHeight, baseText.transform.localScale.z);
			currentHeight += baseText.transform.localScale.y;
			currentHeight += spacing;
			
			if(labelHeight + textOffset < textHeight){ //Si el texto es mas pequenio que la caja centrarlo
				float dif = textHeight - labelHeight;
				textLabel.transform.localPosition = new Vector3(0, -dif/2, 0);;
			}
			
			elements.Add(textTransform);
		}
		
		if(images != null){
			float imageMaxWidth = 120;
			float maxHeight = 120;

			float gridHeight = 0;

			foreach(ImageInfo imageInfo in images){
				GameObject image = Instantiate(ImagePrefab) as GameObject;
				image.transform.parent = imageTransform;
				image.transform.localScale = Vector3.one;
				image.transform.localPosition = Vector3.zero;

				UISprite imageSprite = image.transform.Find("Sprite").GetComponent<UISprite>();
				imageSprite.spriteName = imageInfo.ImagePath;
				imageSprite.MakePixelPerfect();
				Vector3 scale = imageSprite.transform.localScale;
				// Fits each sprite inside a 120 by 120 box while keeping its aspect: a 240 by 60
				// sprite scales by min(0.5, 2) = 0.5 to 120 by 30.
				float imageScale = Mathf.Min(imageMaxWidth/scale.x, maxHeight/scale.y);
				scale *= imageScale;
				// Once there is at least one image, the grid row is given 240 units of height,
				// whatever the images' sizes.
				gridHeight = Mathf.Max(gridHeight, 240);
				imageSprite.transform.localScale = scale;

				UILabel imageLabel = image.transform.Find("Label").GetComponent<UILabel>();
				string imageText = imageInfo.Ammount.ToString();
				// The label shows the amount alone, or the amount followed by the type when a type
				// is set. An amount of -1 disables the label.
				if(!string.IsNullOrEmpty(imageInfo.Type)){
					imageText = string.Format("{0} {1}", imageInfo.Ammount, imageInfo.Type);					
				}
				imageLabel.text = imageText;
				
				if(imageInfo.Ammount == -1){
					imageLabel.enabled = false;
				}
			}
			
			// The grid is centred vertically in its 240-unit row, then shifted left so the cells
			// are symmetric about x 0. With 3 cells of width 150, x = -225 + 75 = -150, giving
			// cells at -150, 0 and 150.
			imageTransform.localPosition = new Vector3(0, -(currentHeight + gridHeight/2), -1);
			currentHeight += gridHeight;
			currentHeight += spacing;
			
			Vector3 gridPos = imageTransform.localPosition;
			gridPos.x = -(imageTransform.GetComponent<UIGrid>().cellWidth * images.Count)/2;
			gridPos.x += imageTransform.GetComponent<UIGrid>().cellWidth/2;
			imageTransform.localPosition = gridPos;
			
			elements.Add(imageTransform);
		}	
		
		if(button1Text != null){
			button1.gameObject.SetActiveRecursively(true);
			button1.localPosition = new Vector3(0, -currentHeight, 0);
			button1.GetComponent<PopupClickDelegateBehaviour>().ClickDelegate = button1Delegate;
			UILabel button1Label = button1.Find("Label").GetComponent<UILabel>();
			button1Label.text = button1Text;
			Transform background = button1.Find("Background");
			
			Vector3 scaleVector = background.localScale;
			// The background width is set to the label width plus 100, and the collider copies
			// that size so the clickable area matches.
			scaleVector.x = button1Label.relativeSize.x*button1Label.transform.localScale.x + 100;
			background.localScale = scaleVector;
			((BoxCollider)(button1.collider)).size = scaleVector;
			
			currentHeight += button1.Find("Background").localScale.y;
			elements.Add(button1);
			
			currentHeight += 10;
		}
		
		if(button2Text != null){
			button2.gameObject.SetActiveRecursively(true);
			button2.localPosition = new Vector3(0, -currentHeight, 0);
			button2.GetComponent<PopupClickDelegateBehaviour>().ClickDelegate = button2Delegate;
			UILabel button2Label = button2.Find("Label").GetComponent<UILabel>();
			button2Label.text = button2Text;
			Transform background = button2.Find("Background");
			
			Vector3 scaleVector = background.localScale;
			scaleVector.x = button2Label.relativeSize.x*button2Label.transform.localScale.x + 100;
			background.localScale = scaleVector;
			((BoxCollider)button2.collider).size = scaleVector;
			
			currentHeight += button2.Find("Background").localScale.y;
			currentHeight += 20;
			elements.Add(button2);
		}
		
		currentHeight += 20;
		
		foreach(Transform element in elements){
			element.localPosition += new Vector3(0, currentHeight/2, 0);
		}
		
		// Example: a total height of 500 puts the close button at (316, 250), on the right edge of
		// the 632-wide base. Totals above 700 cap its y at 350.
		baseSprite.localScale = new Vector3(632, currentHeight, 1);
		graveTransform.localPosition = new Vector3(0, currentHeight/2 - 19f, 0);
		closeButton.localPosition = new Vector3(316, Mathf.Min(currentHeight/2, 350f));
		closeButton.gameObject.SetActiveRecursively(close);
		
		elements.Clear();
		elements = null;
	}

	/// <summary>
	/// Uses the same child names as the alert plus CloseButton; Graves is dereferenced here without
	/// a null check.
	/// </summary>
	void CacheElements(){
		titleLabel = transform.Find("Title").GetComponent<UILabel>();
		baseSprite = transform.Find("Background/Base");
		graveTransform = transform.Find("Background/Graves");
		
		textTransform = transform.Find("Text");
		textLabel = transform.Find("Text/Label").GetComponent<UILabel>();
		baseText = transform.Find("Text/Base");
		
		button1 = transform.Find("Button1");
		button2 = transform.Find("Button2");
		imageTransform = transform.Find("Images");
		closeButton = transform.Find("CloseButton");
	}

}
