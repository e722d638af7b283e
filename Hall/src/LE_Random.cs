/// <summary>A seeded random sequence: Start seeds it, Rand draws from [min, max) or, inclusive,
/// [min, max].</summary>
public class LE_Random
{
    private System.Random _random = new System.Random();

    public void Start(int seed)
    {
        _random = new System.Random(seed);
    }

    public int Rand(int min, int max, bool inclusive = false)
    {
        return _random.Next(min, inclusive ? max + 1 : max);
    }
}
