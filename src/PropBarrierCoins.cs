/*
 * Maps barrier and power-up enum values to prefab GameObjects assigned in the inspector, so
 * spawning code can ask for a prefab by kind without holding every reference itself.
 * GetBarrierItem covers nine BarrierNames values and GetPropItem the four PropType values. Any
 * other value falls through to the default branch and returns null.
 */
using UnityEngine;

public class PropBarrierCoins : MonoBehaviour {

    public GameObject Prefab_Coins10;
    public GameObject Prefab_JumpCoins10;
    public GameObject Prefab_Protect;
    public GameObject Prefab_Rockect;
    public GameObject Prefab_Time;
    public GameObject Prefab_Magnet;
    public GameObject Prefab_Barrier;
    public GameObject Prefab_Dog;
    public GameObject Prefab_Candy;
    public GameObject Prefab_Cars;
    public GameObject Prefab_Fish;
    public GameObject Prefab_Polices;
    public GameObject Prefab_Wupo;
    public GameObject Prefab_LeftBarrier;
    public GameObject Prefab_RightBarrier;

    /// <summary>
    /// Several case names differ from their fields: Barrier_Granny returns Prefab_Wupo,
    /// Barrier_Police returns Prefab_Polices and Barrier_Sort returns Prefab_Barrier. A value with
    /// no case, such as Barrier_Teddy, yields null, so callers must check the result before
    /// instantiating it.
    /// </summary>
    public GameObject GetBarrierItem(BarrierNames barrierNames) {
        GameObject barrierGO=null;
        switch (barrierNames)
        {
            case BarrierNames.Barrier_Candy:
                barrierGO = Prefab_Candy;
                break;
            case BarrierNames.Barrier_Cars:
                barrierGO = Prefab_Cars;
                break;
            case BarrierNames.Barrier_Dog:
                barrierGO = Prefab_Dog;
                break;
            case BarrierNames.Barrier_Fish:
                barrierGO = Prefab_Fish;
                break;
            case BarrierNames.Barrier_Granny:
                barrierGO = Prefab_Wupo;
                break;
            case BarrierNames.Barrier_Left:
                barrierGO = Prefab_LeftBarrier;
                break;
            case BarrierNames.Barrier_Police:
                barrierGO = Prefab_Polices;
                break;
            case BarrierNames.Barrier_Right:
                barrierGO = Prefab_RightBarrier;
                break;
            case BarrierNames.Barrier_Sort:
                barrierGO = Prefab_Barrier;
                break;
            default:
                break;
        }
        return barrierGO;
    }
    /// <summary>
    /// 获取道具预设体
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public GameObject GetPropItem(PropType propType)
    {
        GameObject propGO = null;
        // All four declared PropType values have a case here. The default only catches an integer
        // cast to PropType outside 0–3, which returns null.
        switch (propType)
        {
            case PropType.保护罩:
                propGO = Prefab_Protect;
                break;
            case PropType.火箭:
                propGO = Prefab_Rockect;
                break;
            case PropType.沙漏:
                propGO = Prefab_Time;
                break;
            case PropType.吸铁石:
                propGO = Prefab_Magnet;
                break;
            default:
                break;
        }
        return propGO;
    }
}
