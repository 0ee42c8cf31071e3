using UnityEngine;

/// <summary>
/// Base class for image effects.
/// </summary>
[RequireComponent (typeof (Camera))]
[AddComponentMenu("")] // Don't displayed in the Component Menu
public class ImageEffectBase : MonoBehaviour {

	/// Provides a shader property that is set in the inspector
	/// and a material instantiated from the shader
	public Shader shader;
	private Material m_Material;
	

	// Called when need to create the material used by this effect
	protected virtual void Start() {
		// Disable if we don't support image effects
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}
		// Disable if the shader can't run on the users graphics card
		if (!shader || !shader.isSupported) {
			// Disabling here keeps OnRenderImage from building a material from a missing shader.
			enabled = false;
			return;
		}
	}
	
	protected Material material {
		get {
			if (m_Material == null) {
				m_Material = new Material (shader);
				// Not saved or unloaded automatically, so OnDisable must destroy it.
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}
	
	// Called when the effect is disabled
	protected virtual void OnDisable() {
		if(m_Material) {
			// DestroyImmediate also works in edit mode, where these effects run.
			DestroyImmediate(m_Material);
		}
	}
}
