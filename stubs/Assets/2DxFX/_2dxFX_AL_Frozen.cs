// Stand-in for the 2DxFX effect _2dxFX_AL_Frozen: draws its sprite frozen, in icy blue (the AL family of effects).
public class _2dxFX_AL_Frozen : SpriteShaderEffect
{
	protected override string ShaderName { get { return "2DxFX/AL/Frozen"; } }
}
