// Stand-in for the engine's MonoBehaviour: coroutines, Invoke, and the yield instructions.
using System.Collections;

namespace UnityEngine {
	public class YieldInstruction {}
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction {}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string methodName;
		internal System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal object waitFor;        // null, WaitForFixedUpdate or a Coroutine being waited on
		internal double resumeTime;     // scaled time
		internal int resumeFrame;
		internal bool fixedWait, done;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, enabledCalled;

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine (string methodName) {
			return Host.StartCoroutine(this, (IEnumerator)Host.FindMethod(GetType(), methodName).Invoke(this, null), methodName);
		}
		public void StopCoroutine (string methodName) {
			foreach (Coroutine c in Host.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
		}
		public void StopAllCoroutines () { foreach (Coroutine c in Host.coroutines) if (c.owner == this) c.done = true; }

		public void Invoke (string methodName, float time) { Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, time = Time.timeDouble + time }); }
		public void CancelInvoke (string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	}
}
