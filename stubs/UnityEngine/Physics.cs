// Stand-in for the Unity engine: rays against colliders, boxes aligned with the axes.
using System;
using N = System.Numerics.Vector3;

namespace UnityEngine {
	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) {
			direction.Normalize();
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Vector3 point, normal;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			N o = ray.origin, d = ray.direction;
			// Every collider is tested whatever its layer, unlike Unity, whose default mask skips
			// the Ignore Raycast layer.
			foreach (GameObject g in GameObject.scene) {
				if (g.collider == null) {
					continue;
				}
				N c = g.transform.position, h = (N)g.transform.localScale / 2;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = 0;
				for (int i = 0; i < 3; i++) {
					float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
					if (Math.Min(t1, t2) > near) {
						near = Math.Min(t1, t2);
						axis = i;
					}
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near >= 0 && near <= far && near <= maxDistance) {
					maxDistance = near;
					N normal = N.Zero;
					normal[axis] = -Math.Sign(d[axis]);
					hitInfo = new RaycastHit { collider = g.collider, distance = near, point = o + d * near, normal = normal };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
