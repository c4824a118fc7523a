// Stand-in for the engine's Object: false as a bool once it or its GameObject is destroyed, as in the engine.
namespace UnityEngine
{
	public class Object
	{
		private bool _destroyed;

		public static void Destroy(Object obj)
		{
			if (obj != null)
				obj._destroyed = true;
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj._destroyed && (!(obj is Component component) || component.gameObject);
		}
	}
}
