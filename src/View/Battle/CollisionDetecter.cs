/*
 * Unity component that turns physics contacts into calls on an ICollisionInfo. Collision and
 * trigger callbacks share one enter handler and one exit handler, which sort the other object by
 * tag. Walls and floors are reported by instance id, and any other object carrying this component
 * is reported through its own collisionInfo. collisionInfo must be assigned before the first
 * contact.
 */
using UnityEngine;
namespace Battle {
    public class CollisionDetecter : MonoBehaviour {
        ICollisionInfo _collisionInfo;
        /// <summary>
        /// Set when an object whose name starts with Npc_ is entered; no exit path clears it.
        /// </summary>
        public bool collisionWithNpc;

        public ICollisionInfo collisionInfo {
            get {
                return _collisionInfo;
            }
            set {
                _collisionInfo = value;
            }
        }

        void OnCollisionEnter(Collision collision) {
            HandleCollisionEnter(collision.gameObject);
        }

        void OnTriggerEnter(Collider collider) {
            HandleCollisionEnter(collider.gameObject);
        }

        void OnCollisionExit(Collision collision) {
            HandleCollisionExit(collision.gameObject);
        }

        void OnTriggerExit(Collider collider) {
            HandleCollisionExit(collider.gameObject);
        }

        void HandleCollisionEnter(GameObject gameObject) {
            switch (gameObject.tag) {
                case "WallCollider":
                    // Enter and exit pass the same instance id for the same wall or floor, so the
                    // receiver can pair them.
                    collisionInfo.CollisionEnterWall(gameObject.GetInstanceID());
                    break;
                case "FloorCollider":
                    collisionInfo.CollisionEnterFloor(gameObject.GetInstanceID());
                    break;
                default:
                    // An untagged object without a CollisionDetecter produces no call beyond this
                    // name check.
                    if (gameObject.name.StartsWith("Npc_")) collisionWithNpc = true;
                    CollisionDetecter other = gameObject.GetComponent<CollisionDetecter>();
                    if (other != null) {
                        collisionInfo.CollisionEnter(other.collisionInfo);
                    }
                    break;
            }
        }

        void HandleCollisionExit(GameObject gameObject) {
            switch (gameObject.tag) {
                case "WallCollider":
                    collisionInfo.CollisionExitWall(gameObject.GetInstanceID());
                    break;
                case "FloorCollider":
                    collisionInfo.CollisionExitFloor(gameObject.GetInstanceID());
                    break;
                default:
                    CollisionDetecter other = gameObject.GetComponent<CollisionDetecter>();
                    if (other != null) {
                        collisionInfo.CollisionExit(other.collisionInfo);
                    }
                    break;
            }
        }
    }
}
