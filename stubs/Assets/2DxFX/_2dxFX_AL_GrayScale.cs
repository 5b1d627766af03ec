// Stand-in for the 2DxFX effect _2dxFX_AL_GrayScale: draws its sprite in shades of grey (the AL family of effects).
public class _2dxFX_AL_GrayScale : SpriteShaderEffect
{
	protected override string ShaderName { get { return "2DxFX/AL/GrayScale"; } }
}
