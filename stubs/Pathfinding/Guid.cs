// Stand-in for the A* Pathfinding Project's Pathfinding.Util.Guid, as UnityReferenceHelper uses it.
namespace Pathfinding.Util {
	public struct Guid {
		System.Guid value;

		public static Guid NewGuid () {
			Guid guid;
			guid.value = System.Guid.NewGuid();
			return guid;
		}

		public override string ToString () {
			return value.ToString();
		}
	}
}
