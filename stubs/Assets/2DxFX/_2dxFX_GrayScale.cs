// Stand-in for the 2DxFX effect _2dxFX_GrayScale: draws its sprite in shades of grey.
public class _2dxFX_GrayScale : SpriteShaderEffect
{
	protected override string ShaderName { get { return "2DxFX/Standard/GrayScale"; } }
}
