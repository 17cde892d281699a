/*
 * An arrow that removes itself destroyTime seconds after it spawns. On its first trigger contact
 * it reacts by tag: NonInteractive makes it drop under gravity. Interactive or Enemy makes it
 * stick by parenting to the collider and losing its Rigidbody, and an Enemy that carries Damage
 * takes 100. The used flag makes only that first contact count.
 */
using UnityEngine;

public class ArrowControl : MonoBehaviour {
    private Rigidbody rb;
    public float destroyTime;
    public bool used;
    // Use this for initialization
    private void Start() {
        rb = GetComponent<Rigidbody>();
        // The timer is set at spawn, so arrows stuck in objects also disappear on schedule.
        Invoke("Dest", destroyTime);
    }
    private void OnTriggerEnter(Collider collider) {
        if (!used) {
            if (collider.gameObject.CompareTag("NonInteractive")) {
                // Once it is no longer a trigger, later contacts arrive as collisions, so this
                // handler does not run again.
                GetComponent<BoxCollider>().isTrigger = false;
                rb.velocity = Vector3.zero;
                rb.useGravity = true;
                used = true;
            }
            else if (collider.gameObject.CompareTag("Interactive")) {
                GetComponent<BoxCollider>().isTrigger = false;
                rb.velocity = Vector3.zero;
                rb.isKinematic = true;
                // Parenting makes the stuck arrow follow the moving or animated object it hit.
                transform.parent = collider.transform;
                Destroy(GetComponent<Rigidbody>());
                used = true;
            }
            else if (collider.gameObject.CompareTag("Enemy")) {
                Debug.Log("EnemyGotHit");
                GetComponent<BoxCollider>().isTrigger = false;
                rb.velocity = Vector3.zero;
                rb.isKinematic = true;
                transform.parent = collider.transform;
                Destroy(GetComponent<Rigidbody>());
                if (collider.GetComponent<Damage>())
                {
                    collider.GetComponent<Damage>().ApplyDamage(100f);
                }
                used = true;
            }
        }
    }
    private void Dest() {
        Destroy(gameObject);
    }
}
