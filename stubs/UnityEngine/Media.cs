// Stand-in for the Unity engine: what only shows or sounds keeps the values the scripts set, for the host to show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Component
    {
        public float volume = 1, pitch = 1;
        /// <summary>The clip sounding now, until its length has passed.</summary>
        public AudioClip playing;
        float until;

        public bool isPlaying => playing && Time.time < until;

        /// <summary>
        /// The volumeScale argument is ignored here, while Unity scales the shot's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            playing = clip;
            until = Time.time + clip.length;
        }

        public void Stop() => playing = null;

        /// <summary>A passing object that sounds the clip and goes when it ends.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            Host.Live(go);
            var source = go.AddComponent<AudioSource>();
            source.volume = volume;
            source.PlayOneShot(clip);
            Object.Destroy(go, clip.length);
        }
    }

    public class Animator : Component
    {
        /// <summary>Made on the first set, so that clones of a prefab never share it.</summary>
        public Dictionary<string, object> parameters;
        /// <summary>
        /// Any parameter name is stored here, while Unity only sets parameters that the animator
        /// controller defines.
        /// </summary>
        public void SetBool(string name, bool value) => (parameters ??= new Dictionary<string, object>())[name] = value;
        public void SetFloat(string name, float value) => (parameters ??= new Dictionary<string, object>())[name] = value;
    }

    public class Material
    {
        public Vector2 offset;
        /// <summary>
        /// The property name is ignored and a single offset is kept, while Unity keeps an offset
        /// for each named texture.
        /// </summary>
        public void SetTextureOffset(string name, Vector2 value) => offset = value;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() => listeners.ToList().ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public void Select() => Host.selected = gameObject;
    }
}
