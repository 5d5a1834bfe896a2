// Stand-in for MeshBaker's ShaderTextureProperty (DigitalOpus.MB.Core): the type only, as the kept interface names it.
namespace DigitalOpus.MB.Core
{
	public class ShaderTextureProperty { }
}
