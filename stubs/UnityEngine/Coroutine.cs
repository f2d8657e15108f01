// Stand-ins for Unity's coroutine types; Engine.Frame resumes the routines.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal object current;
		internal bool done;
		internal int frame;
		internal float waited;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		/// <summary>
		/// Runs the routine up to its next yield.
		/// </summary>
		internal void Step()
		{
			frame = Engine.frameCount;
			waited = 0f;
			done = !routine.MoveNext();
			current = done ? null : routine.Current;
		}
	}
}
