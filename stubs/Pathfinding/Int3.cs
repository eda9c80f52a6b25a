// Stand-in for the A* Pathfinding Project's Int3: a position in whole millimetres (Precision 1000),
// cast to and from Vector3 in world units.
using UnityEngine;

namespace Pathfinding {
	public struct Int3 {
		public const int Precision = 1000;
		public int x, y, z;

		public Int3 (int x, int y, int z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Int3 operator + (Int3 a, Int3 b) {
			return new Int3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static explicit operator Vector3 (Int3 i) {
			return new Vector3(i.x / (float)Precision, i.y / (float)Precision, i.z / (float)Precision);
		}

		public static explicit operator Int3 (Vector3 v) {
			return new Int3(Mathf.RoundToInt(v.x * Precision), Mathf.RoundToInt(v.y * Precision), Mathf.RoundToInt(v.z * Precision));
		}
	}
}
