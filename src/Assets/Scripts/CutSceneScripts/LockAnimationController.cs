/*
 * Spins the lock's child sprites at random moments, on average once every animationFrequencyTime
 * seconds.
 */
using UnityEngine;

/*
 * Classe controladora da animação do cadeado que fica no background da cena.
 */
public class LockAnimationController : MonoBehaviour {

    protected UISprite[] sprites;
	public float animationFrequencyTime = 20.0f;
    
    void Start ()
    {
        // Only the child sprites present at Start are collected, so sprites added later do not
        // spin.
        UISprite[] original = gameObject.GetComponentsInChildren<UISprite>();
        sprites = new UISprite[original.Length];
        for (int i = 0; i < original.Length; i++)
        {
            sprites[i] = original[i];
        }
    }

    void Update()
    {
		// The chance per frame is deltaTime over the period; at 60 fps with a 20-second period
		// that is 1 in 1200 per frame.
		if (Random.value <= Time.deltaTime / animationFrequencyTime) {
			PlayAnimation();
		}
    }

    private void PlayAnimation()
    {
        foreach (UISprite sprite in sprites)
        {
            TweenRotationFrom.Begin(sprite.gameObject, 0.5f, 360f);
        }
    }
}
