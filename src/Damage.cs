/*
 * Passes an amount of damage on to the archer controller's CharacterDamage on the same object.
 */
using UnityEngine;

public class Damage : MonoBehaviour {
    public void ApplyDamage(float damageAmnt) {
        GetComponent<ArcherEnemyController>().CharacterDamage(damageAmnt);
    }
}
