/*
 * An archer enemy that, while alive and with detect set, goes on alert once the target comes
 * within alertRange. On alert it faces the target and fires arrows on a repeating timer. It stands
 * down and stops firing when the target leaves the range. Hits through CharacterDamage lower Power
 * and play a sound through the shared AudioManager. At zero Power the archer is marked dead and,
 * after a short delay, its animator is switched off and a Rigidbody with gravity is added.
 */
using UnityEngine;

public class ArcherEnemyController : MonoBehaviour {
    public Transform target;
    public float Power;
    public bool detect;
    public bool shoot;
    public float alertRange;
    public float dangerZone;
    public bool alert;
    public float firstShootTime;
    public float ShootInterval;
    public float distance;
    public Animator animator;
    public GameObject arrows;
    public Transform ejectionPoint;
    private float saveRange;
    public bool alive;

    //Character sound
    public AudioClip HumanDamage;

    // Use this for initialization
    private void Start() {
        // A zero value counts as unset, so the inspector defaults fall back to 10, 10 and 100.
        if (alertRange == 0) {
            alertRange = 10;
        }
        if (dangerZone == 0) {
            dangerZone = 10;
        }
        if (Power == 0) {
            Power = 100;
        }
        // The base range is saved so that the widening in Update happens only while alertRange
        // still equals it.
        saveRange = alertRange;
        if (animator == null) {
            animator = GetComponent<Animator>();
        }
    }
    //apply damaged
    public void CharacterDamage(float damageAmnt)
    {
        Debug.Log("ArcherDamaged");
        // A dead archer ignores later hits, because the Died flag stays true.
        if (animator.GetBool("Died")==false)
        {
            // The trigger is reset before it is set, so a pending Hit does not queue a second
            // reaction.
            animator.ResetTrigger("Hit");
            Debug.Log("NotDied");
            Power -= damageAmnt;
            animator.SetTrigger("Hit");
            if (HumanDamage != null)
            {
                AudioManager.audio.PlayOnce(HumanDamage);
            }
            if (Power<=0)
            {
                animator.SetBool("Died", true);
                // The 0.4 second delay gives the death animation time to start before physics
                // takes the body.
                Invoke("disableAnimator", 0.4f);
                alive = false;
                alert = false;

            }
        }
    }
    public void disableAnimator()
    {
        animator.enabled = false;
        gameObject.AddComponent<Rigidbody>();
        GetComponent<Rigidbody>().mass = 100f;
        GetComponent<Rigidbody>().useGravity = true;
    }

    // Update is called once per frame
    private void Update() {
        distance = Vector3.Distance(transform.position, target.position);
        if (!alert && detect == true && distance < alertRange && alive==true) {
            if (alertRange == saveRange) {
                // With the defaults, the range grows from 10 to 20. Since it is never restored,
                // every later alert also uses 20, which keeps an archer already on alert from
                // dropping out right at the edge.
                alertRange = alertRange + dangerZone;
            }
            animator.SetBool("Alert", true);
            alert = true;
            InvokeRepeating("Shoot", firstShootTime, ShootInterval);
        }
        else if (distance > alertRange) {
            alert = false;
            animator.SetBool("Alert", false);
            CancelInvoke("Shoot");
        }
        if (alert == true) {
            transform.LookAt(target);
        }
    }
    private void Shoot() {
    // The repeating Shoot timer keeps running after death until the target leaves range, so this
    // check stops further arrows.
    if (alive) {
        animator.SetTrigger("Shoot");
        GameObject arrow = Instantiate(arrows);
        arrow.transform.position = ejectionPoint.position;
        arrow.transform.LookAt(target);
        // The arrow first faces the target, so the impulse of 25 sends it straight from the
        // ejection point toward the target.
        arrow.GetComponent<Rigidbody>().AddForce(arrow.transform.forward * 25, ForceMode.Impulse);
        }
    }
}
