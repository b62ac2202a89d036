/*
 * Tweens one colour across every UIWidget, renderer material and Light under the object, all
 * cached once in Awake. Begin takes its start colour from the first cached widget, else the first
 * material, else the first light. Each update then blends from and to and writes the result to all
 * of them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tween the object's color.
/// </summary>

[AddComponentMenu("NGUI/Tween/ColorAll")]
public class TweenColorAll : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	
	UIWidget[] mWidget;
	Material[] mMat;
	
	Light[] mLight;

	void Awake ()
	{
		mWidget = GetComponentsInChildren<UIWidget>();
		
		List<Material> materials = new List<Material>();
		foreach(Renderer renderer in GetComponentsInChildren<Renderer>()){
			// renderer.material returns the renderer's own material instance, so tinting it does
			// not alter a shared material asset.
			materials.Add(renderer.material);
		}	
		
		mMat = materials.ToArray();
		mLight = GetComponentsInChildren<Light>();
	}
	
	/// <summary>
	/// Tween's current value.
	/// </summary>
	
	public Color color
	{
		get
		{
			if(mWidget != null){
				foreach(UIWidget widget in mWidget){
					return widget.color;
				}
			}
			
			if(mMat != null){
				foreach(Material mat in mMat){
					return mat.color;
				}
			}
			
			if(mLight != null){
				foreach(Light light in mLight){
					return light.color;
				}
			}
			
			return Color.black;
		}
		set
		{
			foreach(UIWidget widget in mWidget){
				widget.color = value;
			}
			
			foreach(Material mat in mMat){
				mat.color = value;
			}
			
			foreach(Light light in mLight){
				light.color = value;
				// A light is switched off while the colour is almost black. For example, (0.005,
				// 0.003, 0) sums to 0.008, which is below 0.01.
				light.enabled = (value.r+value.g+value.b) > 0.01f;
			}
		}
	}
	
	/// <summary>
	/// Tween the value.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) { color = from * (1f - factor) + to * factor; }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenColorAll Begin (GameObject go, float duration, Color color)
	{
		TweenColorAll comp = UITweener.Begin<TweenColorAll>(go, duration);
        comp.from = comp.color;
		comp.to = color;
		return comp;
	}
}
