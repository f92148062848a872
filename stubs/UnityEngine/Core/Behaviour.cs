// Stand-in for Unity's Behaviour (UnityEngine), written for ChibiTown's scripts.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool _enabled = true;
		[System.NonSerialized] internal bool on;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (!Runtime.Holding) Sync();
			}
		}
		public bool isActiveAndEnabled { get { return on; } }

		internal bool Wanted { get { return _enabled && !destroyed && go.activeInHierarchy; } }
		internal override void Sync() { on = Wanted; }
	}
}
