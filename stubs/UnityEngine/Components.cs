// Stand-in for the built-in components the game uses: AudioSource, Animator, Animation, AnimationCurve, Canvas, Camera, CanvasGroup, Renderer. Value holders:
// nothing sounds, animates or renders.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip audioClip) { }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }

        public void SetBool(string name, bool value) { }
    }

    public class Animation : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, AnimationState> states = new System.Collections.Generic.Dictionary<string, AnimationState>();

        public bool Play() { return true; }

        public AnimationState this[string name]
        {
            get { return states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState(); }
        }
    }

    public class AnimationState
    {
        public float time { get; set; }
    }

    public class Canvas : Behaviour { }

    /// <summary>Camera.main is made on first use (the scene has no camera otherwise): a portrait screen's aspect, Unity's default size.</summary>
    public class Camera : Behaviour
    {
        static Camera _main;

        public static Camera main
        {
            get { return _main != null ? _main : (_main = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>()); }
        }

        public float orthographicSize { get; set; } = 5;
        public float aspect { get; set; } = 9f / 16;

        /// <summary>A screen point in world units, the screen being 1080 by 1920 pixels (the aspect above) around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / 1920;
            return transform.position + new Vector3((p.x - 540) * unit, (p.y - 960) * unit, p.z);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public class AnimationCurve
    {
        public readonly System.Collections.Generic.List<Keyframe> keys = new System.Collections.Generic.List<Keyframe>();

        public int AddKey(Keyframe key)
        {
            keys.Add(key);
            return keys.Count - 1;
        }
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
}
