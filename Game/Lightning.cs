/*
 * Places a lightning bolt with a cloud at each end, scrolled by run distance. Its height, tilt and
 * width come from a data row given to Init.
 */
using UnityEngine;

public class Lightning : FieldObject
{ 
	private float _startX;
	private float _startDistance;	
	public bool isChecked;
	
	public tk2dAnimatedSprite lightning;
	public tk2dAnimatedSprite cloud0;
	public tk2dAnimatedSprite cloud1;
	
	public float sizeScale;
	public float rotate;
	
	private float _ds;
	
	void Start()
	{
	}
	
	public void Init(float startX_p, float startDistance_p, float[] datas_p)
	{
		_startX = startX_p;
		// datas_p needs at least four entries, and index 0 is not read. Example: datas_p[1] of 2
		// gives y = 330.
		y = 90 + datas_p[1]*120;
		rotate = datas_p[2];
		sizeScale = datas_p[3];
		_startDistance = startDistance_p;
		isChecked = false;
		
		_ds = -0.02f;
	}
	
	public void MoveAndUpdate(float nowDistance_p) {

		this.x = _startX - (nowDistance_p - _startDistance);
		
		// All rotations are reset each frame before Rotate, so the tilt is applied once and never
		// builds up.
		this.transform.localRotation = Quaternion.identity;
		
		
		cloud0.transform.localRotation = Quaternion.identity;
		cloud1.transform.localRotation = Quaternion.identity;
		
		lightning.transform.localScale = new Vector3(sizeScale, 1, 1);
		this.transform.Rotate(new Vector3(0,0,this.rotate));
		
		// The clouds turn by the opposite angle, so they stay upright while the bolt tilts.
		cloud0.transform.Rotate(new Vector3(0,0,-this.rotate));
		cloud1.transform.Rotate(new Vector3(0,0,-this.rotate));
		
		
		// The clouds sit at ±100 times sizeScale, which keeps them at the ends of the widened
		// bolt.
		cloud0.transform.localPosition = new Vector3(-100 * sizeScale, 0, 0);
		cloud1.transform.localPosition = new Vector3(100 * sizeScale, 0, 0);
	}
}
