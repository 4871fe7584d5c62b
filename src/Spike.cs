/// <summary>
/// Spike obstacle, pooled under the "Spike" spawn name.
/// </summary>
public class Spike : Spawn
{
    public static string sr_SpawnName = "Spike";

    public Spike()
    {
        SpawnName = sr_SpawnName;
    }
}
