/*
 * Makes sprite blink and bob in a loop by adding alpha and position tweens in Awake when they are
 * absent, hides sprite2, and resets both sprites each time the object is enabled.
 */
using UnityEngine;

public class UpPanel : MonoBehaviour 
{
	public UISprite sprite;
	public UISprite sprite2;
	
	void Awake()
	{
		if(sprite.gameObject.GetComponent<TweenAlpha>() == null)
		{
			TweenAlpha t = sprite.gameObject.AddComponent<TweenAlpha>();
			t.to = 0;
			t.from = 1;
			t.duration = 0.6f;
			t.style = UITweener.Style.Loop;
		}
		
		sprite2.gameObject.SetActive(false);
		
		if(sprite.gameObject.GetComponent<TweenPosition>() == null)
		{
			// Rises from 5 units below the origin over 0.6 s, in step with the fade from 1 to 0.
			TweenPosition t = sprite.gameObject.AddComponent<TweenPosition>();
			t.to = new Vector3(0,0,0);
			t.from = new Vector3(0,-5,0);
			t.duration = 0.6f;
			t.style = UITweener.Style.Loop;
		}
	}
		
	void OnEnable()
	{
		// 트윈말고 그냥 초기화 해주자.. += 0.8001 뭐 이런 버그가 발생한당.. 몇초 지나서 내려 온다.
		sprite.transform.localPosition = Vector3.zero;
		sprite.alpha = 1;
		
		sprite2.transform.localPosition = Vector3.zero;
		sprite2.alpha = 1;
	}
}
