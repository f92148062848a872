// Stand-in for Unity's AsyncOperation (UnityEngine), written for ChibiTown's scripts: a scene built over two frames.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class AsyncOperation : YieldInstruction
	{
		readonly string scene;

		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal AsyncOperation(string scene)
		{
			this.scene = scene;
			Runtime.loading.Add(this);
		}

		internal void Advance()
		{
			if (progress == 0)
			{
				progress = 0.5f;
				return;
			}
			Runtime.loading.Remove(this);
			Runtime.Build(scene);
			progress = 1;
			isDone = true;
		}
	}
}
