/*
 * Each frame, passes the ramp texture and ramp offset to the base class's material, then draws the
 * camera image through that material.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Grayscale")]
public class GrayscaleEffect : ImageEffectBase {

	public Texture textureRamp;
	public float rampOffset;

	// Called by camera to apply image effect
    void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetTexture("_RampTex", textureRamp);
		material.SetFloat("_RampOffset", rampOffset);
		Graphics.Blit (source, destination, material);
    }
}
