using UnityEngine;

/*
 * Classe controladora de sprites que tem fade in. A primeira sprite a abrir a cena possui um delay maior que as sprites
 * que ficam embaixo dela e a controlam (seguram a textura na position correta, etc). As sprites de baixo precisam de 
 * um pouco de delay para não sumir alguma parte da tela durante o fade in.
 */
public class FadeSpriteController : MonoBehaviour {
	
	public float startDelay;
	public float fadeTime = 0.3f;
	
	protected float lifeTime = 0.0f;
	protected UISprite sprite;

	void Start()
	{
		sprite = GetComponent<UISprite> ();
	}

	/// <summary>
	/// Awake runs before Start, so sprite is still null here and this call changes nothing. The
	/// first Update sets the alpha.
	/// </summary>
	void Awake ()
	{
		lifeTime = 0.0f;
		SetAlpha (0.0f);
	}

	void Update()
	{
		lifeTime += Time.deltaTime;
		
		float alpha = 0.0f;
		
		if(lifeTime >= startDelay)
		{
			// Alpha rises linearly after the delay. With startDelay 0.5 and fadeTime 0.3, lifeTime
			// 0.65 gives alpha 0.5, and 0.8 or later gives 1.
			alpha = Mathf.Min (1.0f, (lifeTime - startDelay) / fadeTime);
		}
		
		SetAlpha (alpha);
	}

	private void SetAlpha(float value)
	{
		if (sprite != null) {
			Color spriteColor = sprite.color;
			spriteColor.a = value;
			sprite.color = spriteColor;
		}
	}
}
