using UnityEngine;

/// <summary>
/// Particle trail component of the fly-to-panel effects. Shader chooses the shader of its
/// particles (black-and-white locations swap it); UpdateMaterial puts it on the materials of
/// the renderers of the trail.
/// </summary>
public class ParticlesEmitter : MonoBehaviour
{
	public Shader Shader
	{
		get;
		set;
	}

	public void UpdateMaterial()
	{
		foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
		{
			renderer.material.shader = Shader;
		}
	}
}
