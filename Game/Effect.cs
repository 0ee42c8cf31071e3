/*
 * Pooled animated effect that either scrolls with the field or follows another FieldObject at a
 * fixed offset. It returns itself to effectFieldManager once it is off screen or its animation
 * stops. MoveAndUpdate must be called while that manager's search points at this effect, because
 * RemoveNowSearchingObject removes whichever entry is current.
 */
using UnityEngine;

public class Effect : FieldObject
{	
	float _startX;
	float _startDistance;
	
	FieldObject _trackingObject;
	int _trackingDX;
	int _trackingDY;
	public Transform tran;
	public void Start()
	{
		tran = transform;
	}
	public void Init(string type_p, float startX_p, float startY_p, float startDistance_p, float depth_p)
	{		
		_startX = startX_p;
		_startDistance = startDistance_p;
		x = startX_p;
		y = startY_p;
		dx = 0;
		dy = 0;
		z = depth_p;
		_trackingObject = null;
		
		colorR = colorG = colorB = colorA = 1;
		RenderColor(false);
		ResetScale();
		rotation = 0;
		marginY = -50;
		RenderRotation();
		ani.Play(type_p);		

	}

	public void MoveAndUpdate(float nowDistance_p)
	{	
		// dx drifts the anchor, and x is then derived from the distance scrolled. For example,
		// _startX 800 with 300 units scrolled gives x 500.
		_startX = _startX + (dx * Time.smoothDeltaTime);
		if(x < -400)
		{			
			main.effectFieldManager.RemoveNowSearchingObject();	
			return;
		}
		if(_trackingObject != null)
		{
			x = _trackingObject.x + _trackingDX;
			y = _trackingObject.y + _trackingDY;
		}
		else
		{			
			x = _startX - (nowDistance_p - _startDistance);									
		}
		if(!ani.Playing)
		{
			main.effectFieldManager.RemoveNowSearchingObject();	
		}
		
	}
	
	public void SetTrackObject(FieldObject fo, int dx, int dy, float downDepth)
	{
		_trackingObject = fo;
		_trackingDX = dx;
		_trackingDY = dy;
		if(downDepth > 0)
		{
			// A positive downDepth places the effect that far behind the tracked object in z;
			// otherwise z is fixed at 200.
			z = fo.z + downDepth;
		}
		else
		{
			z = 200;
		}
	}
}
