/*
 * Acts as a menu button: when a touch begins on its collider or it is clicked, it plays a
 * "button_pressed" animation layer, plays its audio source if there is one, and opens a fixed
 * store page.
 */
using System;
using UnityEngine;
[Serializable]
public class MenuOtherGames : MonoBehaviour
{
	public MenuOtherGames()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		int num = 0;
		Touch[] touches = Input.touches;
		int length = touches.Length;
		while (num < length)
		{
			if (touches[num].phase == TouchPhase.Began)
			{
				Ray ray = UnityEngine.Camera.main.ScreenPointToRay(touches[num].position);
				RaycastHit hitInfo = default(RaycastHit);
				if (Physics.Raycast(ray, out hitInfo) && hitInfo.collider == this.collider)
				{
					OnMouseDown();
				}
			}
			num++;
		}
	}

	public virtual void OnMouseDown()
	{
		AnimationState animationState = this.animation["button_pressed"];
		// A press while the animation is still playing is ignored, so repeated taps don't open the
		// page again.
		if (this.animation.IsPlaying("button_pressed"))
		{
			return;
		}
		// Additive blending on layer 2, with mixing limited to this transform, overlays the press
		// on other animations.
		animationState.blendMode = AnimationBlendMode.Additive;
		animationState.weight = 0;
		animationState.layer = 2;
		animationState.AddMixingTransform(this.transform);
		animationState.enabled = true;
		if (this.audio)
		{
			this.audio.Play();
		}
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.lanriza.hurryfree");
	}

	public virtual void Main()
	{
	}
}
