// Stand-in for Thread Ninja (CielaSpike's threaded coroutines, not here): the routine runs as an
// ordinary coroutine on the main thread, and JumpToUnity / JumpBack just continue.
using System.Collections;
using UnityEngine;

namespace CielaSpike
{
  public static class Ninja
  {
    public static readonly object JumpToUnity = Engine.Continue;
    public static readonly object JumpBack = Engine.Continue;
  }

  public static class ThreadNinjaMonoBehaviourExtensions
  {
    public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine)
    {
      return behaviour.StartCoroutine(routine);
    }
  }
}
