/*
 * Keeps the first awake instance and adds or subtracts coins under "vc" through IStore, with no
 * balance check when taking.
 */
using UnityEngine;

public class CurrencyManager : MonoBehaviour
{
    public static CurrencyManager instance;

    void Awake()
    {
        instance = (instance == null) ? this : instance;
    }

    public void GiveVirtualCurrency(int amount)
    {
        IStore.Give("vc", amount);
    }

    public void TakeVirtualCurrency(int amount)
    {
        IStore.Take("vc", amount);
    }
}
