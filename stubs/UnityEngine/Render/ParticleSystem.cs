// Stand-in for UnityEngine.ParticleSystem and the modules src reaches (Unity effects): playing state and colours kept, no particles.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [NonSerialized] bool playing;
        MinMaxGradient startColor = Color.white, lifetimeColor = Color.white;
        bool lifetimeEnabled;

        /// <summary>A constant colour or a gradient.</summary>
        public struct MinMaxGradient
        {
            public Color color;
            public Gradient gradient;

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient { color = color };
            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient { gradient = gradient };
        }

        /// <summary>Views of the system's settings: writing through a copy changes the system, as in Unity.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem s) { system = s; }
            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value; }
        }

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem system;
            internal ColorOverLifetimeModule(ParticleSystem s) { system = s; }
            public bool enabled { get => system.lifetimeEnabled; set => system.lifetimeEnabled = value; }
            public MinMaxGradient color { get => system.lifetimeColor; set => system.lifetimeColor = value; }
        }

        public MainModule main => new MainModule(this);
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

        /// <summary>Played, not stopped since, and its object active.</summary>
        public bool isPlaying => playing && gameObject.activeInHierarchy;

        /// <summary>Play and Stop act on this system and those below it, as Unity's default.</summary>
        public void Play() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = true; }
        public void Stop() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = false; }
    }
}
