// Not 2DxFX API: what the 2DxFX stand-ins share. A 2DxFX effect draws its object's sprite with its
// own shader while it is enabled; here the renderer takes a material of that shader (which the host's
// screen shows) and gets its former material back when the effect is disabled or destroyed.
using UnityEngine;

public abstract class SpriteShaderEffect : MonoBehaviour
{
	Material before;
	Renderer target;

	protected abstract string ShaderName { get; }

	void OnEnable()
	{
		target = GetComponent<Renderer>();
		if (target == null) return;
		before = target.sharedMaterial;
		target.material = new Material(Shader.Find(ShaderName));
	}

	void OnDisable()
	{
		if (target != null) target.material = before;
	}
}
