// Stand-in for the Holo Shader Pack's example helper: holds the 0..1 blend HoloController reads.
namespace nightowl.HoloShaderPack
{
	public static class CodeExampleHelper
	{
		public static float NormalizedTime;
	}
}
