using UnityEngine.UI;
using UnityEngine;

public class EnemyMoneyManager : MonoBehaviour
{

    public int currentIncrease;

    /// <summary>
    /// Static, so one balance is shared by all instances and reset to 500 by each Start.
    /// </summary>
    public static int currentmoney;

    public float addtime;


    // Start is called before the first frame update
    void Start()
    {
        currentmoney = 500;
        // Adds currentIncrease every addtime seconds; e.g. 10 every 2 s gives 600 after 20 s.
        InvokeRepeating("Addcoin", addtime, addtime);

    }

    public void Addcoin()
    {
        currentmoney += currentIncrease;

    }


}
