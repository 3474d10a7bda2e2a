// A stand-in for the Unity engine: animation states, sound that prints its clip, sprites, cameras, UI text and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object { }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    /// <summary>The current state is the last trigger or the last bool turned on; each state stands for a one-second clip.</summary>
    public class Animator : Behaviour
    {
        string state = "";
        float since;
        bool ended;

        /// <summary>Animation events: the message each state's clip sends when it ends.</summary>
        public Dictionary<string, string> events = new Dictionary<string, string>();

        public void SetTrigger(string name)
        {
            state = name;
            since = Time.time;
            ended = false;
        }

        public void SetBool(string name, bool value)
        {
            if (value) SetTrigger(name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
            new AnimatorStateInfo { normalizedTime = state == "" ? 0 : Time.time - since };

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) =>
            new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state } } };

        internal void Tick()
        {
            if (ended || !events.TryGetValue(state, out var message) || GetCurrentAnimatorStateInfo(0).normalizedTime < 1) return;
            ended = true;
            Engine.SendAll(gameObject, message, null);
        }
    }

    public class AudioClip : Object { }

    /// <summary>The host's speaker: each sound played is one line on standard output.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public void Play() { Console.WriteLine("music " + clip.name + (loop ? " (loop)" : "")); }
        public void PlayOneShot(AudioClip c) { Console.WriteLine("sound " + c.name); }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host's builder for each scene name.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string name) { pending = name; }
    }
}
