/*
 * Hover is static, so every instance shares it; Awake resets it and NGUI hover events set it.
 */
using UnityEngine;

public class GamePlayRegionBehaviour : MonoBehaviour
{
		public static bool Hover;

		void Awake ()
		{
				Hover = false;
		}

		void OnHover (bool isDown)
		{
				Hover = isDown;
		}
}
