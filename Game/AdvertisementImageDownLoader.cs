/*
 * Extends PhotoDownLoader on a UITexture object and reapplies the size given by SetSize as its
 * scale every frame.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class AdvertisementImageDownLoader : PhotoDownLoader {

	private	float	_sizeW;
	private	float	_sizeH;

	public void SetSize(float w, float h)
	{
		_sizeW = w;
		_sizeH = h;
	}

	/// <summary>
	/// Until SetSize is called, both sizes are 0, giving a scale of (0, 0, 1).
	/// </summary>
	void Update () {
		transform.localScale = new Vector3(_sizeW, _sizeH , 1);
	}
}
