/*
 * Lays out one scene in static fields shared by the example and the tests, and steps it in frames.
 * Build clears the engine's object list, then creates a sound manager with named clips, the player
 * at z -30, a wall, an inactive arrow template and an archer aimed at the player that shoots
 * copies of that template. Run steps 0.1-second frames; Arrows finds the copies by name.
 */
using System.Linq;
using UnityEngine;

// The scene as the editor would lay it out.
public static class Scene {
    public static AudioManager audio;
    public static GameObject player, wall, arrow;
    public static ArcherEnemyController archer;

    static AudioClip Clip(string name, float length = 1) => new AudioClip { name = name, length = length };

    public static void Build() {
        Engine.scene.Clear();
        // Reset so a manager left by an earlier Build does not stay in the static.
        AudioManager.audio = null;
        audio = new GameObject("Sound").AddComponent<AudioManager>();
        // AddComponent runs Awake at once, so the manager's Awake comes before this source exists;
        // its Start, on the first frame, comes after.
        audio.gameObject.AddComponent<AudioSource>();
        audio.RadioSound = Clip("radio", 3);
        audio.peopleScreaming = Clip("scream");
        audio.enemyFiring = Clip("firing");
        audio.enemyDieSound = Clip("dying");
        audio.blastSound = Clip("blast");
        player = new GameObject("Player") { tag = "Interactive" };
        player.AddComponent<BoxCollider>();
        player.transform.position = new Vector3(0, 0, -30);
        wall = new GameObject("Wall") { tag = "NonInteractive" };
        wall.AddComponent<BoxCollider>();
        wall.AddComponent<TwoDElement>();
        arrow = new GameObject("Arrow");
        arrow.AddComponent<BoxCollider>().isTrigger = true;
        arrow.AddComponent<Rigidbody>().useGravity = false;
        arrow.AddComponent<ArrowControl>().destroyTime = 4;
        // Inactive, so frames never run the template's behaviours; clones made from it are active.
        arrow.SetActive(false);
        var enemy = new GameObject("Archer") { tag = "Enemy" };
        enemy.AddComponent<Animator>();
        enemy.AddComponent<BoxCollider>();
        enemy.AddComponent<Damage>();
        archer = enemy.AddComponent<ArcherEnemyController>();
        archer.target = player.transform;
        archer.detect = archer.alive = true;
        archer.firstShootTime = 0.5f;
        archer.ShootInterval = 1;
        archer.arrows = arrow;
        archer.ejectionPoint = new GameObject("Bow").transform;
        archer.ejectionPoint.position = new Vector3(0, 0, -1);
        archer.HumanDamage = Clip("hurt");
        archer.Power = 150;
    }

    public static void Run(int frames) {
        for (var i = 0; i < frames; i++) {
            Engine.Frame(0.1f);
        }
    }

    public static GameObject[] Arrows() => Engine.scene.Where(o => o.name == "Arrow(Clone)").ToArray();
}
