// Engine stand-in: the components that src/ uses. Animation and sound run for their clip lengths
// as the frames pass; nothing is drawn or heard, and there is no physics engine.
using System.Collections.Generic;
using System.Linq;
using EngineHost;

namespace UnityEngine
{
    /// <summary>
    /// Only three of Unity's wrap modes exist here; PingPong and ClampForever are missing from this
    /// stub, so code that needs them cannot use them.
    /// </summary>
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        internal bool playing;
        internal float time;

        public string name { get; internal set; }
        public float length => clip.length;
        public float speed { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);

        public void AddClip(AnimationClip clip, string newName) =>
            states.Add(new AnimationState { clip = clip, name = newName });

        /// <summary>Plays the state and stops the others; a state already playing is not rewound.</summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState other in states.Where(s => s != state)) other.playing = false;
            if (!state.playing) state.time = 0;
            state.playing = true;
            return true;
        }

        public bool IsPlaying(string name) => this[name]?.playing == true;

        public void Stop() => states.ForEach(s => s.playing = false);

        public void Stop(string name)
        {
            if (this[name] != null) this[name].playing = false;
        }

        internal void Advance(float deltaTime)
        {
            foreach (AnimationState state in states.Where(s => s.playing))
            {
                state.time += deltaTime * state.speed;
                if (state.clip.wrapMode != WrapMode.Loop && state.time >= state.length) state.playing = false;
            }
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        float volumeValue = 1f;
        bool playing;
        float endTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get => volumeValue; set => volumeValue = Mathf.Clamp01(value); }

        /// <summary>True for the clip's length in unscaled time, or until Stop while looping.</summary>
        public bool isPlaying => playing && (loop || Time.unscaledTime < endTime);

        public void Play()
        {
            if (clip is null) return;
            playing = true;
            endTime = Time.unscaledTime + clip.length;
            Host.Played.Add(clip.name);
        }

        public void Stop() => playing = false;
    }

    public class AudioListener : Behaviour
    {
        /// <summary>
        /// Here the flag is only stored: no AudioSource reads it, and isPlaying keeps counting
        /// toward its end time. In Unity, setting it to true pauses all playing sources.
        /// </summary>
        public static bool pause { get; set; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main => Host.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }

        public Collider collider { get; }
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// This stub only adds the motion to the position, with no collision checks and no
        /// CollisionFlags result. Unity's CharacterController.Move stops at colliders and reports
        /// what it touched.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset { get; set; }

        /// <summary>True where the point lies on the texture: its viewport position on the screen plus pixelInset.</summary>
        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 at = transform.position;
            var area = new Rect(at.x * Screen.width + pixelInset.x, at.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
            return area.Contains(screenPosition);
        }
    }
}
