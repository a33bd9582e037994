using UnityEngine;

namespace TrafficRacerUtility
{
  /// <summary>
  /// Small shared helpers.
  /// </summary>
  public static class HelperMethods
  {
    /// <summary>
    /// Returns -1 or 1 with equal chance (int Random.Range excludes the upper bound, so 0 or 1).
    /// </summary>
    public static int getRandomSign()
    {
      return Random.Range(0, 2) == 0 ? -1 : 1;
    }
  }
}
