/// <summary>
/// Gives value as a percent of total: 25 of 200 gives 12.5.
/// </summary>
public static class CMath
{
    public static float GetPercentage(float value, float total)
    {
        return value / total * 100f;
    }
}
