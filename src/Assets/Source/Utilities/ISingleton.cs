/*
 * Contract that exposes one parameterless method named singleton.
 */
using UnityEngine;

namespace Assets.Source.Utilities
{
  public interface ISingleton
  {
    void singleton();
  }
}
