/*
 * Lets threads push paths onto a shared linked stack without locks; PopAll takes the whole chain
 * in one atomic swap.
 */
using System.Threading;

namespace Pathfinding.Util {
	public class LockFreeStack {
		public Path head;

		public LockFreeStack () {
		}

		public void Push (Path p) {
			while (true) {
				p.next = head;
				Path p2 = Interlocked.CompareExchange(ref head, p, p.next);
				// A mismatch means another push changed head first, so retry.
				if (p2 == p.next) {
					break;
				}
			}
		}

		public Path PopAll () {
			return Interlocked.Exchange(ref head, null);
		}
	}
}
