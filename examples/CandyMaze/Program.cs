// Does Unity's part for Candy Maze: builds the main menu scene, loads it, runs frames and reads commands.
using System;
using System.IO;
using UnityEngine;

TextWriter output = Console.Out;
Console.SetOut(TextWriter.Null);
Host.PlayerPrefsPath = "candymaze.playerprefs";
GameObject popup = PopupPrefab("UIPopup", typeof(UIPopup), true);
GameObject image = Host.Prefab("PopupImage");
Make("Sprite", image.transform, typeof(UISprite));
Make("Label", image.transform, typeof(UILabel));
popup.GetComponent<UIPopup>().ImagePrefab = image;
GameObject alert = PopupPrefab("UIAlertPopup", typeof(UIAlertPopup), false);
Host.RegisterScene("MainMenu", () => BuildMainMenu(popup, alert));
Application.LoadLevel("MainMenu");
Host.Frames(30);
int logged = PrintLog(0);
output.WriteLine("Commands: click <path>, frames <n>, key <KeyCode>, pause, resume, print [path], quit");

string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	string arg = words.Length > 1 ? words[1] : null;
	switch (words[0])
	{
		case "click":
			Transform target = Resolve(arg);
			output.WriteLine(target != null && NGUIHost.Click(target.gameObject) ? "clicked " + arg : "cannot click " + arg);
			Host.Frames(15);
			break;
		case "frames":
			Host.Frames(int.TryParse(arg, out int n) ? n : 1);
			break;
		case "key":
			if (!Enum.TryParse(arg, out KeyCode key))
			{
				output.WriteLine("unknown key " + arg);
				break;
			}
			Host.PressKey(key);
			Host.Frames(1);
			Host.ReleaseKey(key);
			Host.Frames(15);
			break;
		case "pause":
			Host.Pause(true);
			Host.Frames(1);
			break;
		case "resume":
			Host.Pause(false);
			Host.Frames(15);
			break;
		case "print":
			if (arg == null)
			{
				foreach (Transform t in (Transform[])UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
					if (t.parent == null)
						Print(t, "");
			}
			else if (Resolve(arg) != null)
				Print(Resolve(arg), "");
			else
				output.WriteLine("not found: " + arg);
			break;
		default:
			output.WriteLine("unknown command " + words[0]);
			break;
	}
	logged = PrintLog(logged);
	if (Host.QuitRequested)
	{
		output.WriteLine("the game quit");
		break;
	}
}

int PrintLog(int from)
{
	for (int i = from; i < Host.Log.Count; i++)
		output.WriteLine("log: " + Host.Log[i]);
	return Host.Log.Count;
}

void Print(Transform t, string indent)
{
	GameObject go = t.gameObject;
	bool hidden = !go.activeSelf && (t.parent == null || t.parent.gameObject.activeInHierarchy);
	string text = indent + go.name + (hidden ? " (inactive)" : "");
	UILabel label = go.GetComponent<UILabel>();
	if (label != null)
		text += " \"" + label.text + "\"";
	UISprite sprite = go.GetComponent<UISprite>();
	if (sprite != null)
		text += " [" + sprite.spriteName + "]" + (sprite.enabled ? "" : " hidden");
	output.WriteLine(text);
	for (int i = 0; i < t.childCount; i++)
		Print(t.GetChild(i), indent + "  ");
}

static Transform Resolve(string path)
{
	string[] parts = (path ?? "").Split('/', 2);
	GameObject root = GameObject.Find(parts[0]);
	if (root == null)
		return null;
	return parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
}

static GameObject Make(string name, Transform parent, params Type[] components)
{
	GameObject go = new GameObject(name);
	go.transform.parent = parent;
	foreach (Type type in components)
		go.AddComponent(type);
	return go;
}

static GameObject Button(string name, Transform parent, Type behaviour, string text)
{
	GameObject button = Make(name, parent, typeof(BoxCollider), behaviour);
	Make("Label", button.transform, typeof(UILabel)).GetComponent<UILabel>().text = text;
	Make("Background", button.transform, typeof(UISprite)).GetComponent<UISprite>().spriteName = "button";
	return button;
}

static GameObject Toggle(string name, Transform parent, Type behaviour)
{
	GameObject toggle = Button(name, parent, behaviour, name);
	Make("Disable", toggle.transform, typeof(UISprite)).GetComponent<UISprite>().spriteName = "cross";
	return toggle;
}

static GameObject PopupPrefab(string name, Type popup, bool close)
{
	GameObject root = Host.Prefab(name);
	root.AddComponent(typeof(UIAnchor));
	root.AddComponent(typeof(UIPanel));
	root.AddComponent(popup);
	Make("Title", root.transform, typeof(UILabel));
	Transform text = Make("Text", root.transform).transform;
	Make("Label", text, typeof(UILabel));
	Make("Base", text, typeof(UISprite));
	Transform background = Make("Background", root.transform).transform;
	Make("Base", background, typeof(UISprite));
	Make("Graves", background, typeof(UISprite));
	Button("Button1", root.transform, typeof(PopupClickDelegateBehaviour), "");
	Button("Button2", root.transform, typeof(PopupClickDelegateBehaviour), "");
	Make("Images", root.transform, typeof(UIGrid));
	if (close)
		Button("CloseButton", root.transform, typeof(PopupClickDelegateBehaviour), "X");
	return root;
}

static void BuildMainMenu(GameObject popup, GameObject alert)
{
	Make("GameStart", null, typeof(GameStartBehaviour));
	Transform ui = Make("UI", null, typeof(UIRoot), typeof(Camera), typeof(UICamera), typeof(SceneBackControlBehaviour)).transform;
	ui.GetComponent<SceneBackControlBehaviour>().Type = BackType.CLOSE;
	PopupControlBehaviour popups = Make("Popups", ui, typeof(PopupControlBehaviour)).GetComponent<PopupControlBehaviour>();
	popups.Popup = popup;
	popups.AlertPopup = alert;

	Transform menu = Make("Menu", ui).transform;
	foreach (string key in new[] { "gold", "buck" })
		Make(key, menu, typeof(UILabel), typeof(StoreDataDisplayBehaviour)).GetComponent<StoreDataDisplayBehaviour>().PersistKey = key;
	Button("Store", menu, typeof(StoreButtonBehaviour), "Store").GetComponent<StoreButtonBehaviour>().CameraUI = ui.GetComponent<UICamera>();
	Transform like = Make("LikePopup", menu).transform;
	Button("LikeUs", like, typeof(LikeUsButtonBehaviour), "Like us");

	GameObject options = Make("OptionsPopup", ui, typeof(UIPanel));
	Button("Options", menu, typeof(OptionsPopupButtonBehaviour), "Options").GetComponent<OptionsPopupButtonBehaviour>().bhPopup = options.GetComponent<UIPanel>();
	Toggle("Music", options.transform, typeof(MusicButtonBehaviour));
	Toggle("Sound", options.transform, typeof(SoundButtonBehaviour));
	Button("Rate", options.transform, typeof(RateButtonBehaviour), "Rate");
	Button("MoreGames", options.transform, typeof(MoreGamesButtonBehavior), "More games");
	Button("Close", options.transform, typeof(OptionsPopupCloseButtonBehaviour), "Close");
	options.SetActive(false);

	Transform daily = Make("DailyReward", ui, typeof(DailyRewardControlBehaviour)).transform;
	Transform elements = Make("Elements", daily).transform;
	for (int day = 1; day <= 5; day++)
	{
		Transform element = Make(day.ToString(), elements).transform;
		Make("Base", element, typeof(UISprite));
		Make("Subtitle", element, typeof(UILabel));
	}
	Make("Selected", daily, typeof(UISprite));
	Make("ItemDescription", daily, typeof(UILabel));
	Button("Claim", daily, typeof(DailyRewardButtonBehaviour), "Claim");
}
