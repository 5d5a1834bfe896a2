// Stand-in for Unity's physics types (engine not rebuilt): colliders hold their state; nothing is simulated.
namespace UnityEngine
{
	public class Collider : Component { }
	public class Collider2D : Behaviour { }
	public struct RaycastHit { }
	public struct LayerMask { }
	public struct Bounds { }
}
