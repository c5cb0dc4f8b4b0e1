// Stand-in for UnityEngine.Behaviour: a component that can be turned off; turning it on or off sends OnEnable or OnDisable.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && Host.InScene(go) && go.activeInHierarchy) {
					if (value) Host.Wake(this); else Host.Disable(this);
				}
			}
		}
	}
}
