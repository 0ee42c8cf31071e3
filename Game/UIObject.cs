/*
 * Wraps the first animated sprite among its children, starting on "empty"; PlayUI plays "normal"
 * from frame 2.
 */
using UnityEngine;

public class UIObject : MonoBehaviour
{
	public tk2dAnimatedSprite ani;
	
	void Awake()
	{
		ani = GetComponentInChildren<tk2dAnimatedSprite>();
	}

	void Start()
	{
		ani.Play("empty");
	}
	
	public void PlayUI()
	{
		ani.PlayFromFrame("normal",2);
	}
}
