// Stand-in for the engine's scripting API: the shortcut properties to a game object's usual components.

namespace UnityEngine
{
	public partial class Component
	{
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public sealed partial class GameObject
	{
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}
}
