// Stand-in for the engine's GameObject: it only makes components, which go with it when it is destroyed.
namespace UnityEngine
{
	public class GameObject : Object
	{
		public GameObject(string name)
		{
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return new T { gameObject = this };
		}
	}
}
