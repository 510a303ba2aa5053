// Stand-in for the UnityEngine game engine API (not available here): audio (AudioSource, AudioClip
// placeholders; nothing is heard, only the playing state is kept), the legacy Animation component
// with AnimationClip placeholders, and the UnityEngine.Audio namespace.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A placeholder clip: a name and a length of 1 second.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }

        public float length
        {
            get { return 1f; }
        }
    }

    /// <summary>
    /// Plays a clip: isPlaying holds while it runs (for good when looping), until Stop, the component
    /// being disabled or its object leaving the active hierarchy.
    /// </summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        float startTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                return playing && IsAlive(clip) && enabled && gameObject.activeInHierarchy
                    && (loop || Time.time - startTime < clip.length);
            }
        }

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }

        /// <summary>
        /// Plays the clip on a new root object "One shot audio" at the position, destroyed after the
        /// clip's length.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            EngineLoop.DestroyAfter(go, IsAlive(clip) ? clip.length : 0f);
        }

        internal override void OnEnabledChanged()
        {
            if (!enabled)
            {
                playing = false;
            }
        }

        internal override void OnDeactivated()
        {
            playing = false;
        }

        internal override void ResetForClone()
        {
            playing = false;
        }
    }

    /// <summary>A placeholder animation clip: a name.</summary>
    public class AnimationClip : Object
    {
        public AnimationClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Clips added under names; Play(name) stops the others and plays that one until Stop(name) (or
    /// another Play). Nothing moves.
    /// </summary>
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        HashSet<string> playing = new HashSet<string>();

        public void AddClip(AnimationClip clip, string newName)
        {
            clips[newName] = clip;
        }

        public bool Play(string animation)
        {
            if (!clips.ContainsKey(animation))
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            playing.Clear();
            playing.Add(animation);
            return true;
        }

        public void Stop(string name)
        {
            playing.Remove(name);
        }

        public bool IsPlaying(string name)
        {
            return playing.Contains(name);
        }

        internal override void ResetForClone()
        {
            clips = new Dictionary<string, AnimationClip>(clips);
            playing = new HashSet<string>();
        }
    }
}

namespace UnityEngine.Audio
{
    // Only here so that the namespace UnityEngine.Audio exists (the game imports it).
    public class AudioMixer : Object
    {
    }
}
