// Stand-in for NGUI: widgets hold their state; nothing is drawn. Missing art is a blank placeholder.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	[SerializeField] Material mMat;
	public int depth;

	public Color color { get { return mColor; } set { mColor = value; } }
	public Transform cachedTransform { get { return transform; } }
	public int visibleFlag { get { return enabled && gameObject.activeInHierarchy ? 1 : 0; } }
	public virtual Material material { get { return mMat; } set { mMat = value; } }
	public virtual Texture mainTexture { get { Material m = material; return m != null ? m.mainTexture : null; } }

	public virtual void MakePixelPerfect ()
	{
		Vector3 p = cachedTransform.localPosition;
		cachedTransform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), Mathf.RoundToInt(p.z));
	}

	public void MarkAsChanged () { }

	public virtual void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text { get { return mText; } set { if (value != null) mText = value; } }

	// x: longest line in characters, y: number of lines
	public Vector2 relativeSize
	{
		get
		{
			if (mText.Length == 0) return new Vector2(1f, 1f);
			string[] lines = mText.Split('\n');
			int w = 0;
			foreach (string l in lines) w = Mathf.Max(w, l.Length);
			return new Vector2(w, lines.Length);
		}
	}
}

public class UIAtlas
{
	public enum Coordinates { Pixels, TexCoords }

	static UIAtlas mBlank;

	public Coordinates coordinates = Coordinates.TexCoords;
	public float pixelSize = 1f;
	public Material spriteMaterial;
	public Texture texture { get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; } }

	internal static UIAtlas Blank
	{
		get
		{
			if (mBlank == null || mBlank.texture == null)
			{
				Material m = new Material(Shader.Find("Unlit/Transparent Colored"));
				m.mainTexture = new Texture2D(256, 256);
				mBlank = new UIAtlas { spriteMaterial = m };
			}
			return mBlank;
		}
	}
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	public string spriteName;

	public UIAtlas atlas { get { if (mAtlas == null) mAtlas = UIAtlas.Blank; return mAtlas; } set { mAtlas = value; } }
	// blank art: every sprite is a 64x64 square of the 256x256 atlas texture
	public Rect outerUV { get { return new Rect(0f, 0f, 0.25f, 0.25f); } }
	public override Material material { get { return atlas.spriteMaterial; } }
	public override Texture mainTexture { get { return atlas.texture; } }

	public override void MakePixelPerfect ()
	{
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		if (tex != null) cachedTransform.localScale = new Vector3(outerUV.width * tex.width * atlas.pixelSize, outerUV.height * tex.height * atlas.pixelSize, 1f);
	}
}

public class UISlicedSprite : UISprite
{
	protected Rect mInner = new Rect(0f, 0f, 0.25f, 0.25f);

	public virtual Vector4 border { get { return Vector4.zero; } }
}

public class UITiledSprite : UISlicedSprite { }

public class UITexture : UIWidget
{
	public override void MakePixelPerfect ()
	{
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		if (tex != null) cachedTransform.localScale = new Vector3(tex.width, tex.height, 1f);
	}
}
