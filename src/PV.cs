using UnityEngine;

/// <summary>
/// Shared values, made once.
/// </summary>
public static class PV
{
    public static readonly WaitForSeconds P2 = new WaitForSeconds(0.2f);
    public static readonly WaitForSeconds S1 = new WaitForSeconds(1f);
    public static readonly Vector3 V_1_1_1 = new Vector3(1, 1, 1);
}
