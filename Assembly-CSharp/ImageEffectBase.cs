/*
 * Base for camera image effects. It turns itself off when image effects or the assigned shader are
 * unsupported, builds one hidden material from the shader on first use, and destroys that material
 * on disable.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("")]
public class ImageEffectBase : MonoBehaviour {

	public UnityEngine.Shader shader;
	private UnityEngine.Material m_Material;

	protected virtual void Start() {
		if(!UnityEngine.SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}
		
		if(!shader || !shader.isSupported)
			enabled = false;
	}

	protected UnityEngine.Material material {
		get {
			// After OnDisable destroys the material, Unity's null check treats it as null, so the
			// next access builds a fresh one from the current shader.
			if(m_Material == null) {
				m_Material = new UnityEngine.Material(shader);
				m_Material.hideFlags = UnityEngine.HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	} 

	protected virtual void OnDisable() {
		if(m_Material) {
			UnityEngine.Object.DestroyImmediate(m_Material);
		}
	}
}
