// Stand-in for the Unity engine: what stopping a particle system does to its live particles.
namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
}
