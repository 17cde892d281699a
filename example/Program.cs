// The engine's part: frames, and each arrow's hit, sent as no physics runs.
using UnityEngine;
using static Scene;

// Build resets the shared scene and wires the player, the wall, the arrow template and the archer
// before any frame runs.
Build();
// Stands in for physics: every component of the shot receives OnTriggerEnter with the other
// object's BoxCollider, then the log shows the arrow's parent, its Rigidbody if any, and the
// archer's state.
void Hit(GameObject shot, GameObject other) {
    shot.SendMessage("OnTriggerEnter", other.GetComponent<BoxCollider>());
    var body = shot.GetComponent<Rigidbody>();
    Debug.Log($"arrow into {other.name}: parent {shot.transform.parent?.gameObject.name ?? "none"}, {(body ? "gravity " + body.useGravity : "Rigidbody removed")}; archer power {archer.Power}, alive {archer.alive}");
}

// Two passes, z = -30 then z = -5, each running ten 0.1-second frames.
for (var z = -30; z < 0; z += 25) {
    player.transform.position = new Vector3(0, 0, z);
    Run(10);
    Debug.Log($"distance {archer.distance}: alert {archer.animator.GetBool("Alert")}, range {archer.alertRange}, facing {archer.transform.forward}");
}
audio.RadioSoundPlay();
audio.PeopleScreamingSoundPlay();
Run(35);
Debug.Log($"arrows {Arrows().Length}, first velocity {Arrows()[0].GetComponent<Rigidbody>().velocity}");
Hit(Arrows()[0], player);
Hit(Arrows()[1], wall);
// Fresh clones of the inactive template; one frame gives each its Start before the hit.
for (var i = 0; i < 2; i++) {
    var shot = Object.Instantiate(arrow);
    Run(1);
    Hit(shot, archer.gameObject);
}
audio.DontScream();
audio.stop();
Run(50);
Debug.Log($"archer animator enabled {archer.animator.enabled}, Rigidbody mass {archer.GetComponent<Rigidbody>().mass}; arrows left {Arrows().Length}");
