// Stand-in for Unity's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		internal bool awoken, started;
		internal int guiDepth;

		public bool enabled
		{
			get { return enabledFlag; }
			set { World.SetEnabled(this, value); }
		}

		public bool isActiveAndEnabled { get { return enabledFlag && gameObject.activeInHierarchy; } }
	}
}
