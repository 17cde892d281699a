/*
 * Checks the archer, its arrows, the sound manager and the wall in the scene Build lays out,
 * rebuilt in the constructor since xUnit makes a new instance per test. Walk moves the player and
 * runs a frame, Hit stands in for physics with OnTriggerEnter, and Log captures console output to
 * compare clip names.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

// One class, so that the tests take turns on the static scene.
public class JobTests {
    /// <summary>
    /// Build leaves Time.time as it was, so each test starts at the time the last one reached.
    /// </summary>
    public JobTests() {
        Build();
    }

    static void Walk(float z) {
        player.transform.position = new Vector3(0, 0, z);
        Run(1);
    }

    static string Log(Action action) {
        var log = new StringWriter();
        Console.SetOut(log);
        action();
        // Drops the stub's prefix, leaving one clip name per line.
        return log.ToString().Replace("AudioSource plays ", "");
    }

    static GameObject Hit(params GameObject[] objects) {
        var shot = GameObject.Instantiate(arrow);
        // One frame gives the clone its Start before the contacts, sent in the order given.
        Run(1);
        foreach (var other in objects) {
            shot.SendMessage("OnTriggerEnter", other.GetComponent<BoxCollider>());
        }
        return shot;
    }

    [Fact]
    public void ArcherAlertsWithDefaultsWidensOnceFacesTargetAndStandsDown() {
        archer.dangerZone = 5;
        archer.Power = 0;
        Walk(-5);
        // At distance 5 the zeroed power and the range are expected as 100 and 15, and facing the
        // player at z -5 gives forward z -1.
        Assert.Equal((true, 15f, 100f, -1f), (archer.animator.GetBool("Alert"), archer.alertRange, archer.Power, archer.transform.forward.z));
        Walk(-16);
        Assert.False(archer.animator.GetBool("Alert"));
        Walk(-5);
        Run(9);
        Assert.Equal((true, 15f, 1), (archer.alert, archer.alertRange, Arrows().Length));
    }

    [Fact]
    public void AlertedArcherShootsArrowsAtTheTargetUntilItDies() {
        Walk(-5);
        // With the Walk frame that is five frames, 0.5 s, with no arrow; two more give one at the
        // bow moving at z -25.
        Run(4);
        Assert.Empty(Arrows());
        Run(2);
        var shot = Assert.Single(Arrows()).transform;
        Assert.Equal((true, new Vector3(0, 0, -1), new Vector3(0, 0, -25)), (archer.animator.GetBool("Shoot"), shot.position, shot.GetComponent<Rigidbody>().velocity));
        Run(10);
        // Damage equal to the 150 power stops the shooting, leaving two arrows in all.
        archer.CharacterDamage(150);
        Run(10);
        Assert.Equal(2, Arrows().Length);
    }

    [Fact]
    public void DamageHurtsThenKillsOnceAndTheBodyFalls() {
        Run(1);
        Assert.EndsWith("hurt\n", Log(() => archer.CharacterDamage(100)));
        archer.CharacterDamage(100);
        archer.CharacterDamage(100);
        Run(2);
        // Three 100-point hits take 150 to -50; the Rigidbody is expected gone now and back, with
        // mass 100, four frames later.
        Assert.Equal((-50f, true, false, true, null), (archer.Power, archer.animator.GetBool("Hit"), archer.alive, archer.animator.GetBool("Died"), archer.GetComponent<Rigidbody>()));
        Run(4);
        Assert.Equal((false, 100f, true), (archer.animator.enabled, archer.GetComponent<Rigidbody>().mass, archer.GetComponent<Rigidbody>().useGravity));
    }

    [Fact]
    public void ArrowCountsItsFirstTaggedContactSticksInEnemiesHurtsThroughDamageAndIsDestroyedLater() {
        var shot = Hit(archer.gameObject);
        Assert.Equal((50f, archer.transform, null, false), (archer.Power, shot.transform.parent, shot.GetComponent<Rigidbody>(), shot.GetComponent<BoxCollider>().isTrigger));
        // The untagged template and the NonInteractive wall come first; one hit costs 100, and
        // power stays 50 here, so this arrow falls free.
        var fallen = Hit(arrow, wall, archer.gameObject);
        GameObject.Destroy(archer.GetComponent<Damage>());
        Assert.Equal((true, null, archer.transform, 50f), (fallen.GetComponent<Rigidbody>().useGravity, fallen.transform.parent, Hit(archer.gameObject).transform.parent, archer.Power));
        Run(39);
        Assert.False(shot);
    }

    [Fact]
    public void SoundBoardPlaysEachClipOnceOnTheFirstManager() {
        new GameObject("Sound").AddComponent<AudioManager>();
        Run(1);
        Assert.Same(audio, AudioManager.audio);
        Assert.Equal("radio\nfiring\ndying\nblast\nhurt\n", Log(() => {
            audio.RadioSoundPlay();
            audio.EnemyFireSoundPlay();
            audio.EnemyDying();
            audio.BlastSoundPlay();
            audio.PlayOnce(archer.HumanDamage);
        }));
    }

    [Fact]
    public void ScreamReplaysWhenSilentComesBackAfterStopAndEndsWithDontScream() {
        Run(1);
        audio.PeopleScreamingSoundPlay();
        Assert.Equal("scream\nscream\n", Log(() => Run(14)));
        audio.stop();
        Assert.Equal("scream\n", Log(() => Run(1)));
        audio.DontScream();
        audio.stop();
        Assert.Empty(Log(() => Run(14)));
    }

    [Fact]
    public void TwoDElementChangesNothing() {
        Run(2);
        Assert.Equal(Vector3.zero, wall.transform.position);
    }
}
