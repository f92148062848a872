// Stand-in for Unity's Toggle (UnityEngine.UI), written for ChibiTown's scripts.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Toggle : Selectable
	{
		bool on_value = true;

		public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

		// Changing it tells the listeners, as in Unity.
		public bool isOn
		{
			get { return on_value; }
			set
			{
				if (on_value == value) return;
				on_value = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
