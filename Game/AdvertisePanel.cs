/*
 * Shows a downloaded advertisement image that scrolls into the play field in step with run
 * distance. Init parks the panel at x 3000, starts the download and sizes the image five seconds
 * later. StartPanel arms it, and Update moves it only while the game is playing. The panel rides
 * the map until it is within 1300 units ahead of the player, then slides left at a fixed speed
 * until it passes x -800 and EndPanel hides it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdvertisePanel : FieldObject 
{
	public	bool	isUse;
	public PhotoDownLoader	imgPanel;
	public tk2dSlicedSprite	backSlicedPanel;
	private Transform	tranImg;
	private int			_startDistance;
	private float		_startX;
	public bool		isStart;
	private int		nowIndex;
	
	public	string	imgURL;
	public string		text;
	public string		size;
	public int		distance;
	
	public void Init()
	{
		isUse = true;
		base.gameObject.SetActive(true);
		_isSlowDown = false;
		
		// distance is scaled by 100 into map units, so distance 5 puts the panel at x 1300 when
		// main.distance reaches 500.
		_startDistance = distance * 100;
		x = 3000;
		RenderPosition();
		isStart = false;
		
		tranImg = imgPanel.transform;
		
		imgPanel.init(imgURL, false);
		imgPanel.down(imgURL);

		vec3 = Vector3.one;
		vec2 = Vector2.one;	// 원래 사이즈 5, 5로 만들어 놓아서 이렇게 바꿉니다.
		
		Invoke("SetImgScale", 5.0f);
	}
	
	private void SetImgScale() {
		// Img 크기를 변경해야 한다.
		switch(size) {
		case "S" :
			vec3.x = 160;
			vec3.y = 90;
			break;
		case "L" :
			vec3.x = 320;
			vec3.y = 180;
			break;
		default :	// M
			vec3.x = 240;
			vec3.y = 135;
			break;
		}
		
		tranImg.localScale = vec3;
		
		// The backing panel is 36 by 21 larger than the image, so size M gives a 276 by 156 frame.
		vec2.x = tranImg.localScale.x + 36;
		vec2.y = tranImg.localScale.y + 21;
		backSlicedPanel.dimensions = vec2;
	}
	
	public void StartPanel()
	{
		_isSlowDown = false;
		
		base.gameObject.SetActive(true);
		
		isStart = true;
		_startX = 1300;
		y = 400;
	}
	
	public void EndPanel()
	{
		gameObject.SetActive(false);
		isStart = false;
	}
	
	private bool	_isSlowDown = false;
	private Vector3	vec3 = new Vector3();
	private Vector2 vec2 = new Vector2();
	private float	nowDistance_p = 0.0f;
	
	// Update is called once per frame
	void Update ()
	{
		if(isStart && (main.playStatus == Main.STATUS_PLAY))
		{
			nowDistance_p = (float)main.distance;
			if(x - main.player.x < 1300) 
			{
				if(!_isSlowDown) 
				{
					// Snaps once to 1300 ahead of the player, and from then on moves at 400 units
					// per second regardless of distance.
					x = main.player.x + 1300f;
					_isSlowDown = true;
					
					SetImgScale();
				}
				x -= 400.0f * Time.smoothDeltaTime;
			} else {
				x = _startX - (nowDistance_p - _startDistance);
			}
			if(x < -800) 
			{
				EndPanel();
			}
			if(x < 1300 && imgPanel.textureEnabled) {
				RenderPosition();
			}
		}
	}
	
	private static Dictionary<string, int>	fm;
}
