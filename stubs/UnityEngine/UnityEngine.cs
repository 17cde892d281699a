// A stand-in for the Unity engine, which no registry serves: what src/ calls, and a frame loop.
// Left out: rendering, physics (the caller sends OnTriggerEnter), animation and sound output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

    public static T Instantiate<T>(T original) where T : Object {
        var source = original as GameObject;
        // The clone is always active here, even from an inactive original, unlike Unity, which
        // copies the active state.
        var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
        copy.components.Clear();
        foreach (var component in source.components) {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            if (clone is MonoBehaviour behaviour) {
                behaviour.started = false;
                behaviour.invokes = new();
            }
            copy.components.Add(clone);
        }
        copy.components.ForEach(c => Engine.Call(c, "Awake"));
        return copy as T;
    }

    /// <summary>
    /// Destruction is immediate here; Unity defers it until after the current frame's Update loop.
    /// </summary>
    public static void Destroy(Object obj) {
        obj.destroyed = true;
        if (obj is GameObject gameObject) {
            Engine.scene.Remove(gameObject);
            gameObject.components.ForEach(c => c.destroyed = true);
        }
        else if (obj is Component component) {
            component.gameObject.components.Remove(component);
        }
    }
}

public class GameObject : Object {
    public string tag = "Untagged";
    internal List<Component> components = new();
    internal bool active = true;

    public GameObject(string name) {
        this.name = name;
        AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public Transform transform => GetComponent<Transform>();
    public bool CompareTag(string tag) => this.tag == tag;
    public void SetActive(bool value) => active = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() {
        var component = new T { gameObject = this };
        components.Add(component);
        Engine.Call(component, "Awake");
        return component;
    }

    /// <summary>
    /// A method no component defines is skipped silently; Unity by default logs an error when a
    /// message finds no receiver.
    /// </summary>
    public void SendMessage(string methodName, object value) {
        components.ToList().ForEach(c => Engine.Call(c, methodName, value));
    }
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component {
    public Vector3 position;
    public Transform parent;
    public Vector3 forward = new Vector3(0, 0, 1);

    public void LookAt(Transform target) {
        // Only forward is set, with no rotation, unlike Unity, which rotates the transform to face
        // the target.
        forward = (target.position - position) * (1 / Vector3.Distance(target.position, position));
    }
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    internal bool started;
    internal List<(string method, float time, float repeatRate)> invokes = new();

    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
    public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

    public void InvokeRepeating(string methodName, float time, float repeatRate) {
        invokes.Add((methodName, Time.time + time, repeatRate));
    }
}

public struct Vector3(float x, float y, float z) {
    public float x = x, y = y, z = z;

    public static Vector3 zero => new Vector3();
    public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x}, {y}, {z})";
}

public enum ForceMode { Impulse }

public class Rigidbody : Component {
    public float mass = 1;
    public bool useGravity = true;
    public bool isKinematic;
    public Vector3 velocity;

    /// <summary>
    /// Velocity changes as an impulse would, but no physics step ever moves the body, unlike Unity.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force * (1 / mass);
}

public class Collider : Component {
    public bool isTrigger;
}

public class BoxCollider : Collider {
}

public class Animator : Behaviour {
    private Dictionary<string, bool> parameters = new();

    public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    public void SetBool(string name, bool value) => parameters[name] = value;
    public void SetTrigger(string name) => parameters[name] = true;
    public void ResetTrigger(string name) => parameters[name] = false;
}

public class AudioClip : Object {
    public float length;
}

public class AudioSource : Behaviour {
    private float playingUntil;

    public bool isPlaying => Time.time < playingUntil;
    public void Stop() => playingUntil = 0;

    public void PlayOneShot(AudioClip clip) {
        Debug.Log("AudioSource plays " + clip.name);
        playingUntil = Math.Max(playingUntil, Time.time + clip.length);
    }
}

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Time {
    public static float time { get; internal set; }
}

// Not Unity's: the frame loop that the example and the tests drive.
public static class Engine {
    public static List<GameObject> scene = new();

    public static void Frame(float deltaTime) {
        Time.time += deltaTime;
        var behaviours = scene.Where(o => o.active).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        // Start runs here even for disabled behaviours; Unity waits until a script is enabled.
        foreach (var behaviour in behaviours.Where(b => !b.started)) {
            behaviour.started = true;
            Call(behaviour, "Start");
        }
        foreach (var behaviour in behaviours.Where(b => b.enabled)) {
            Call(behaviour, "Update");
        }
        foreach (var behaviour in behaviours) {
            foreach (var invoke in behaviour.invokes.Where(i => i.time <= Time.time).ToList()) {
                behaviour.invokes.Remove(invoke);
                if (invoke.repeatRate > 0) {
                    behaviour.invokes.Add((invoke.method, invoke.time + invoke.repeatRate, invoke.repeatRate));
                }
                Call(behaviour, invoke.method);
            }
        }
    }

    internal static void Call(object target, string method, params object[] args) {
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
    }
}
