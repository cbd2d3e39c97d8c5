// Stand-in for the Unity engine: Animation and Animator. The scene gives each clip its length and
// its animation events; playing a clip runs its clock, and at an event's time the named method is
// called on the GameObject, as Unity's animation events do. Nothing is drawn or moved.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
    }

    public sealed class AnimationClip : Object
    {
        public float length;
        public List<AnimationEvent> events = new List<AnimationEvent>();
        public AnimationClip() { }
        /// <summary>A clip of that name and length whose events call (time, method) pairs.</summary>
        public AnimationClip(string name, float length, params object[] timeAndMethod)
        {
            this.name = name;
            this.length = length;
            for (int i = 0; i + 1 < timeAndMethod.Length; i += 2)
                AddEvent(new AnimationEvent { time = Convert.ToSingle(timeAndMethod[i]), functionName = (string)timeAndMethod[i + 1] });
        }
        public void AddEvent(AnimationEvent e) { events.Add(e); }
    }

    /// <summary>The clock shared by Animation and Animator.</summary>
    [Serializable]
    public sealed class ClipPlayer
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        [NonSerialized] internal AnimationClip m_Current;
        [NonSerialized] float m_Time;
        /// <summary>Every clip played on any Animation or Animator, in order, as "object:clip".</summary>
        public static readonly List<string> Played = new List<string>();

        internal bool Play(Component owner, string clip)
        {
            AnimationClip c = clips.FirstOrDefault(x => x.name == clip);
            if (c == null)
            {
                Debug.LogWarning("The animation state " + clip + " could not be played because it couldn't be found! (" + owner.name + ")");
                return false;
            }
            Played.Add(owner.name + ":" + clip);
            m_Current = c;
            m_Time = 0;
            return true;
        }

        /// <summary>Advances the clip; events whose time has come call their method.</summary>
        internal bool Advance(Component owner, float dt)
        {
            if (m_Current == null) return false;
            if (!owner.gameObject.activeInHierarchy || (owner is Behaviour && !((Behaviour)owner).enabled)) return true;
            AnimationClip clip = m_Current;
            float from = m_Time, to = m_Time + dt;
            m_Time = to;
            foreach (AnimationEvent e in clip.events.ToArray())
                if ((e.time > from || (from == 0 && e.time == 0)) && e.time <= to + 1e-4f && m_Current == clip && owner)
                    owner.gameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.DontRequireReceiver);
            if (m_Current == clip && m_Time + 1e-4f >= clip.length) m_Current = null;
            return m_Current != null;
        }
    }

    public sealed class Animation : Behaviour, IAnimated
    {
        public ClipPlayer player = new ClipPlayer();
        public bool playAutomatically;
        public void AddClip(AnimationClip clip, string newName) { clip.name = newName; player.clips.Add(clip); }
        /// <summary>
        /// Plays the first clip added, where Unity's Animation.Play() plays the default clip. With
        /// no clips it returns false.
        /// </summary>
        public bool Play() { return player.clips.Count > 0 && Play(player.clips[0].name); }
        public bool Play(string animation)
        {
            bool ok = player.Play(this, animation);
            if (ok) EngineHost.Animate(this);
            return ok;
        }
        public bool isPlaying { get { return player.m_Current != null; } }
        public bool IsPlaying(string name) { return player.m_Current != null && player.m_Current.name == name; }
        public void Stop() { player.m_Current = null; }
        public AnimationClip GetClip(string name) { return player.clips.FirstOrDefault(c => c.name == name); }
        bool IAnimated.Advance(float dt) { return player.Advance(this, dt); }
    }

    public sealed class Animator : Behaviour, IAnimated
    {
        public ClipPlayer player = new ClipPlayer();
        public float speed = 1f;
        public void AddState(AnimationClip clip) { player.clips.Add(clip); }
        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        /// <summary>
        /// The layer and normalizedTime arguments are ignored and the clip always starts from zero,
        /// where Unity starts the state at the given normalized time.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { if (player.Play(this, stateName)) EngineHost.Animate(this); }
        /// <summary>By state hash; 0 plays the first (default) state.</summary>
        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            AnimationClip c = stateNameHash == 0 ? player.clips.FirstOrDefault() : player.clips.FirstOrDefault(x => StringToHash(x.name) == stateNameHash);
            if (c != null) Play(c.name);
        }
        /// <summary>
        /// Uses string.GetHashCode, so the values differ from the fixed ones Unity's StringToHash
        /// gives. On runtimes that randomize string hashes they also change between runs, though
        /// hashes compared within one run still match.
        /// </summary>
        public static int StringToHash(string name) { return name.GetHashCode(); }
        bool IAnimated.Advance(float dt) { return player.Advance(this, dt * speed); }
    }

    /// <summary>Writes RGBA pixels as a PNG file, for Texture2D.EncodeToPNG.</summary>
    static class Png
    {
        internal static byte[] Encode(int width, int height, Color[] pixels)
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    foreach (float v in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Mathf.RoundToInt(Mathf.Clamp01(v) * 255));
                }
            }
            byte[] data = raw.ToArray();
            var z = new MemoryStream();
            z.WriteByte(0x78); z.WriteByte(0x01);
            using (var d = new DeflateStream(z, CompressionMode.Compress, true)) d.Write(data, 0, data.Length);
            uint a = 1, b = 0;
            foreach (byte v in data) { a = (a + v) % 65521; b = (b + a) % 65521; }
            WriteBE(z, (b << 16) | a);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new MemoryStream();
            WriteBE(ihdr, (uint)width); WriteBE(ihdr, (uint)height);
            ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", ihdr.ToArray());
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteBE(Stream s, uint v) { s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4); }

        static void Chunk(Stream s, string type, byte[] data)
        {
            WriteBE(s, (uint)data.Length);
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body, 0, body.Length);
            uint crc = 0xffffffff;
            foreach (byte v in body)
            {
                crc ^= v;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            WriteBE(s, crc ^ 0xffffffff);
        }
    }
}
