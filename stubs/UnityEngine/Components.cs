// Stand-in for Unity's UnityEngine: Rigidbody2D, Collider2D, BoxCollider2D, Animator, AudioClip and AudioSource.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;

        public void AddForce(Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x / mass * Time.fixedDeltaTime, velocity.y + force.y / mass * Time.fixedDeltaTime);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    //a box of size, centred on the position
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            // Rotation and scale are ignored here, while Unity applies both to box colliders.
            return Mathf.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Mathf.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            values[name] = value;
        }

        public bool GetBool(string name)
        {
            return values.GetValueOrDefault(name);
        }

        public void SetTrigger(string name)
        {
            // Unlike Unity, which resets a trigger once a transition uses it, this one stays true
            // until SetBool clears it.
            values[name] = true;
        }
    }

    public class AudioClip : Object
    {
    }

    //the stand-in for the speakers: playing logs the clip and its volume
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        public void Play()
        {
            Log(clip, loop ? " loop" : "");
        }

        public void PlayOneShot(AudioClip clip)
        {
            Log(clip, "");
        }

        private void Log(AudioClip clip, string how)
        {
            if (clip)
            {
                Debug.Log("play " + clip.name + " volume " + volume + how);
            }
        }
    }
}
