// Stand-in for the Unity engine: Random (int Range excludes the max, float Range includes it; InitState reseeds).
namespace UnityEngine
{
  public static class Random
  {
    static System.Random s_Random = new System.Random();
    public static void InitState(int seed) => s_Random = new System.Random(seed);
    public static int Range(int minInclusive, int maxExclusive) => minInclusive < maxExclusive ? s_Random.Next(minInclusive, maxExclusive) : minInclusive;
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * (s_Random.Next(16777217) / 16777216f);
  }
}
