// A stand-in for the Unity engine: bodies moved by gravity and the forces put on them, and the colliders; no real solver.
using System;

namespace UnityEngine {
	public enum ForceMode { Force, Acceleration }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeRotationX = 16, FreezeRotationZ = 64 }

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity, angularVelocity;
		public float maxAngularVelocity = 7;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		Vector3 acceleration, angularAcceleration;

		// A force there: also turns the body about its position.
		public void AddForceAtPosition(Vector3 force, Vector3 position) {
			acceleration += force / mass;
			// The turn is divided by the mass here; Unity divides torque by the body's inertia
			// tensor.
			angularAcceleration += Vector3.Cross(position - transform.position, force) / mass;
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode) {
			acceleration += transform.rotation * force / Inertia(mode);
		}

		public void AddRelativeTorque(Vector3 torque, ForceMode mode) {
			angularAcceleration += transform.rotation * torque / Inertia(mode);
		}

		float Inertia(ForceMode mode) {
			return mode == ForceMode.Force ? mass : 1;
		}

		internal void Step(float dt) {
			if(useGravity) {
				acceleration.y -= 9.81f;
			}
			// No drag is applied here; Unity's default angular drag of 0.05 slows spinning.
			velocity += acceleration * dt;
			angularVelocity += angularAcceleration * dt;
			if(angularVelocity.magnitude > maxAngularVelocity) {
				angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			}
			if((constraints & RigidbodyConstraints.FreezePositionY) != 0) {
				velocity.y = 0;
			}
			if((constraints & RigidbodyConstraints.FreezeRotationX) != 0) {
				angularVelocity.x = 0;
			}
			if((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) {
				angularVelocity.z = 0;
			}
			transform.position += velocity * dt;
			transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt / Mathf.Deg2Rad, angularVelocity) * transform.rotation;
			acceleration = angularAcceleration = Vector3.zero;
		}
	}

	public class Collider : Component {
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	// Takes no part in collisions here.
	public class MeshCollider : Collider {
		public Mesh sharedMesh;
	}

	public class Collision {
		public GameObject gameObject;

		internal Collision(GameObject other) {
			gameObject = other;
		}
	}
}
