/*
 * Fills one road segment with obstacles, coins and power-ups, and clears them again. SetProp works
 * in a fixed order: first a chance of a nurse group, which ends the call; then a chance of a
 * moving barrier; then up to nine static barrier kinds in shuffled order, but only if no moving
 * barrier was placed; then coins; then each power-up the GameManager reports a time for. Each
 * category records the points it took in its own list, and later steps read those lists to avoid
 * or adapt to occupied points. Pooled objects, the inactive entries of GameManager lists, are
 * reused and parked again by DestroyAllProp, while instantiated copies are destroyed there.
 */
using UnityEngine;
using System.Collections.Generic;

public class Road : MonoBehaviour {

    [HideInInspector]
    public bool IsEnter = false;
    public bool IsForest = false;
    public Transform[] StartRoadPoints;
    public Transform[] TurnRoadPoints;
    public Transform[] CornerRoadPoints;
    public AllowTurnDirection CanTurnDirection = AllowTurnDirection.None;
    /// <summary>
    /// These Min/Max pairs are passed to Random.Range with Max + 1, so both ends can occur. The
    /// defaults give one to four coins and exactly one of each barrier kind.
    /// </summary>
    public int MinGoldCount = 1;
    public int MaxGoldCount = 4;
    public int MinRailBarrierCount = 1;
    public int MaxRailBarrierCount = 1;
    public int MinLeftBarrierCount = 1;
    public int MaxLeftBarrierCount = 1;
    public int MinRightBarrierCount = 1;
    public int MaxRightBarrierCount = 1;
    public int MinDogBarrierCount = 1;
    public int MaxDogBarrierCount = 1;
    public int MinPoliceBarrierCount = 1;
    public int MaxPoliceBarrierCount = 1;
    public int MinCarBarrierCount = 1;
    public int MaxCarBarrierCount = 1;
    public int MinCandyBarrierCount = 1;
    public int MaxCandyBarrierCount = 1;
    public int MinFishBarrierCount = 1;
    public int MaxFishBarrierCount = 1;
    public int MinGranyBarrierCount = 1;
    public int MaxGranyBarrierCount = 1;
    /// <summary>
    /// Unlike the other pairs, the nurse maximum is exclusive, so the defaults yield four to nine
    /// nurses.
    /// </summary>
    public int MinNurseCount = 4;
    public int MaxNurseCount = 10;
    /// <summary>
    /// These percent chances are tested as Random.Range(0, 100) &lt;= value. A value of 20 passes
    /// for the 21 draws 0–20, and a value of 0 still passes on a draw of 0.
    /// </summary>
    public int MagnetProbability = 20;
    public int RockectProbability = 20;
    public int ProtectProbability = 20;
    public int TimeFunnelProbability = 20;
    public int TeddyPandaProbability = 10;
    public int NurseProbability = 20;
    /// <summary>
    /// These lists hold the points already taken by each category in the current cycle. The Create
    /// methods fill them and DestroyAllProp empties them. The hall list holds type-3 (glide)
    /// barriers.
    /// </summary>
    private List<GameObject> m_StandBarrierPointList = new List<GameObject>();
    private List<GameObject> m_GoldPointList = new List<GameObject>();
    private List<GameObject> m_PropPointList = new List<GameObject>();
    private List<GameObject> m_MoveBarrierPointList = new List<GameObject>();
    private List<GameObject> m_HallBarrierPointList = new List<GameObject>();
    private List<GameObject> m_LeftBarrierPointList = new List<GameObject>();
    private List<GameObject> m_RightBarrierPointList = new List<GameObject>();
    public GameObject[] AllPoints;
    public GameObject MoveBarrierPoint;
    public GameObject NursePoint;
    private List<int> m_NursePositionPointList = new List<int>();
    private List<GameObject> m_ObjectList = new List<GameObject>();
    private List<GameObject> m_DestroyObjectList = new List<GameObject>();
    /// <summary>
    /// Ids of the nine static barrier kinds, matching the cases in SetProp; they are shuffled on
    /// every call.
    /// </summary>
    private List<int> m_BarrierNum =new List<int>() { 0,1,2,3,4,5,6,7,8 };
    private GameManager m_GameManager;


    void Awake()
    {
        // Cached in Awake; every Create method reads its item lists and prefabs from it.
        m_GameManager = Camera.main.GetComponent<GameManager>();
    }


    void Start()
    {

    }

    /// <summary>
    /// 设置障碍物、奖励
    /// </summary>
    public void SetProp()
    {
        // A successful nurse group ends setup, so that road gets no barriers, coins or power-ups.
        // If CreateNurse returns false, the normal path continues.
        if (NursePoint != null && CreateNurse()) { return; }
        List<int> rnum = GetRandList(m_BarrierNum);
        if (MoveBarrierPoint != null)
        {
            //创建会动的障碍物
            CreateMoveBarrier(m_GameManager.ItemTeddyPanda,TeddyPandaProbability);
        }
        // With no points, nothing besides a possible moving barrier is placed.
        if (AllPoints.Length > 0)
        {
            // Static barriers are skipped whenever CreateMoveBarrier placed one, because it adds
            // MoveBarrierPoint to this list.
            if (m_MoveBarrierPointList.Count <= 0)
            {
                // index is itself a value from the permutation, and rnum[index] maps it through
                // the permutation again. Since rnum is a permutation of 0–8, each kind still runs
                // exactly once, in shuffled order.
                foreach (int index in rnum)
                {
                    // The exclusion list is rebuilt on each pass from all occupied barrier points,
                    // so kinds never share a point. The loop stops once every point is taken.
                    List<GameObject> notBarrierPointList = new List<GameObject>();
                    notBarrierPointList.AddRange(m_StandBarrierPointList);
                    notBarrierPointList.AddRange(m_LeftBarrierPointList);
                    notBarrierPointList.AddRange(m_RightBarrierPointList);
                    notBarrierPointList.AddRange(m_HallBarrierPointList);
                    if (notBarrierPointList.Count >= AllPoints.Length) { break; }
                    switch (rnum[index])
                    {
                        // The fourth argument is the placement type: 0 standing (jump), 1 left, 2
                        // right, 3 hall (glide). Candy and fish are both hall barriers.
                        case 0:
                            CreateBarrier(m_GameManager.ItemRailingBarrierList, MinRailBarrierCount, MaxRailBarrierCount, 0, notBarrierPointList, BarrierNames.Barrier_Sort);
                            break;
                        case 1:

                            CreateBarrier(m_GameManager.ItemDogList, MinDogBarrierCount, MaxDogBarrierCount, 0, notBarrierPointList, BarrierNames.Barrier_Dog);
                            break;
                        case 2:

                            CreateBarrier(m_GameManager.ItemPliceList, MinPoliceBarrierCount, MaxPoliceBarrierCount, 0, notBarrierPointList, BarrierNames.Barrier_Police);
                            break;
                        case 3:
                            CreateBarrier(m_GameManager.ItemCarsList, MinCarBarrierCount, MaxCarBarrierCount, 0, notBarrierPointList, BarrierNames.Barrier_Cars);
                            break;
                        case 4:
                            CreateBarrier(m_GameManager.ItemGranyList, MinGranyBarrierCount, MaxGranyBarrierCount, 0, notBarrierPointList, BarrierNames.Barrier_Granny);
                            break;
                        case 5:
                            CreateBarrier(m_GameManager.ItemLeftBarrierList, MinLeftBarrierCount, MaxLeftBarrierCount, 1, notBarrierPointList, BarrierNames.Barrier_Left);
                            break;
                        case 6:
                            CreateBarrier(m_GameManager.ItemRightBarrierList, MinRightBarrierCount, MaxRightBarrierCount, 2, notBarrierPointList, BarrierNames.Barrier_Right);
                            break;
                        case 7:
                            CreateBarrier(m_GameManager.ItemCandyList, MinCandyBarrierCount, MaxCandyBarrierCount, 3, notBarrierPointList, BarrierNames.Barrier_Candy);
                            break;
                        case 8:
                            CreateBarrier(m_GameManager.ItemFishList, MinFishBarrierCount, MaxFishBarrierCount, 3, notBarrierPointList, BarrierNames.Barrier_Fish);
                            break;
                        default:
                            break;
                    }
                }
            }
            //创建金币
            CreateGold();
            //磁铁 
            if (m_GameManager.GetPropTime(PropType.吸铁石) > 0)
            {
                CreateProp(m_GameManager.ItemMagnet, PropType.吸铁石, MagnetProbability);
            }
            //保护罩
            if (m_GameManager.GetPropTime(PropType.保护罩) > 0)
            {
                CreateProp(m_GameManager.ItemProtection, PropType.保护罩, ProtectProbability);
            }
            //火箭
            if (m_GameManager.GetPropTime(PropType.火箭) > 0)
            {
                CreateProp(m_GameManager.ItemRocket, PropType.火箭, RockectProbability);
            }
            //沙漏
            if (m_GameManager.GetPropTime(PropType.沙漏) > 0)
            {
                CreateProp(m_GameManager.ItemTimeFunnel, PropType.沙漏, TimeFunnelProbability);
            }
        }
    }


    /// <summary>
    /// Draws without replacement from a copy, so the input list is untouched; for example, {0, 1,
    /// 2} may come back as {2, 0, 1}. Remove drops the first equal value, so duplicate values are
    /// each drawn once.
    /// </summary>
    private List<int> GetRandList(List<int> randList)
    {
        List<int> rnum = new List<int>();
        List<int> tempBarrier = new List<int>(randList);
        for (int i = tempBarrier.Count; i > 0; i--)
        {
            int rindex = Random.Range(0, tempBarrier.Count);
            int randValue = tempBarrier[rindex];
            rnum.Add(randValue);
            tempBarrier.Remove(randValue);
        }
        return rnum;
    }

    /// <summary>
    /// 销毁所有障碍物 和 奖励
    /// </summary>
    /// <returns>The all prop.</returns>
    public void DestroyAllProp()
    {
        // Clearing every point list below matters: SetProp reads m_MoveBarrierPointList and the
        // barrier lists, so stale entries would block barriers on the next pass.
        IsEnter = false;
        // Pooled items are reparented and deactivated so GetAvailableObjectList can reuse them.
        // Instantiated items in m_DestroyObjectList are destroyed instead.
        foreach (GameObject obj in m_ObjectList)
        {
            if (obj != null)
            {
                obj.transform.parent = m_GameManager.AllObjectItemParent.transform;
                obj.SetActiveRecursively(false);
            }
        }
        foreach (GameObject obj in m_DestroyObjectList)
        {
            if (obj != null)
            {
                GameObject.Destroy(obj);
            }
        }
        m_DestroyObjectList.Clear();
        m_ObjectList.Clear();
        m_StandBarrierPointList.Clear();
        m_GoldPointList.Clear();
        m_PropPointList.Clear();
        m_MoveBarrierPointList.Clear();
        m_HallBarrierPointList.Clear();
        m_LeftBarrierPointList.Clear();
        m_RightBarrierPointList.Clear();
    }

    /// <summary>
    /// 创建移动障碍物
    /// </summary>
    private void CreateMoveBarrier(GameObject moveBarrierItem,int barrierProbability)
    {
        // Each successful roll instantiates a fresh copy, so it goes into m_DestroyObjectList
        // rather than the pool list.
        int per = Random.Range(0, 100);
        if (per <= barrierProbability)
        {
            GameObject moveBarrier = Instantiate(moveBarrierItem) as GameObject;
            moveBarrier.transform.parent = MoveBarrierPoint.transform;
            moveBarrier.transform.localPosition = Vector3.zero;
            moveBarrier.transform.localRotation=Quaternion.Euler(Vector3.zero);
            m_DestroyObjectList.Add(moveBarrier);
            m_MoveBarrierPointList.Add(MoveBarrierPoint);
            // A stored flag of 0, or no key at all, marks this barrier kind as unseen, so a
            // NewPlayerGuide set to Jump is attached. CreateBarrier uses the same test.
            if (GetPlayerPrefsValue(BarrierNames.Barrier_Teddy.ToString()) == 0)
            {
                NewPlayerGuide newGuide = moveBarrier.AddComponent<NewPlayerGuide>();
                newGuide.BarrierNamesKey = BarrierNames.Barrier_Teddy;
                newGuide.BarrierDirectType = BarrierDirectTypes.Jump;
            }
        }
    }


    /// <summary>
    /// 创建护士
    /// </summary>
    private bool CreateNurse()
    {
        int per = Random.Range(0, 100);
        if (per <= NurseProbability)
        {
            List<int> points = new List<int>();
            int maxNurseNumber = 0;
            // The slot count is rounded up to even: MaxNurseCount 10 gives 10 and 9 also gives 10.
            // perNurse is then 5 and points is {0, 1, -1, …, 5, -5}, eleven slots.
            if (MaxNurseCount % 2 == 0)
            {
                maxNurseNumber = MaxNurseCount;
            }
            else
            {
                maxNurseNumber = MaxNurseCount + 1;
            }
            int perNurse = maxNurseNumber / 2;
            points.Add(0);
            for (int i = 1; i <= perNurse; i++)
            {
                points.Add(i);
                points.Add(-i);
            }
            // With Min below Max, the exclusive max keeps nurseCount at or below MaxNurseCount -
            // 1. That is below the slot count of at least MaxNurseCount + 1, so rnum[i] stays in
            // range.
            int nurseCount = Random.Range(MinNurseCount, MaxNurseCount);
            if (nurseCount <= 0) { return false; }
            List<int> rnum = GetRandList(points);
            List<GameObject> availableObjectList = GetAvailableObjectList(m_GameManager.ItemNurseList);
            if (availableObjectList.Count <= 0) { return false; }
            // Nurses stop at the smaller of nurseCount and the idle pool, and true is returned
            // even if fewer were placed. Slots sit 4 units apart along local z (offset 2 gives z
            // 8), x is jittered between -1.1 and 1.11, and each nurse is turned 180° about y.
            for (int i = 0; i < nurseCount && i < availableObjectList.Count; i++)
            {
                float x = Random.Range(-1.1f, 1.11f);
                GameObject go = availableObjectList[i];
                go.SetActiveRecursively(true);
                go.transform.parent = NursePoint.transform;
                go.transform.localPosition = new Vector3(x, 0.15f, rnum[i] * 4);
                go.transform.localRotation = Quaternion.Euler(0, 180, 0);
                go.GetComponent<ColliderNurse>().CurrentRoad = this;
                m_ObjectList.Add(go);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// 创建道具 吸铁石 火箭 保护罩 时间沙漏
    /// </summary>
    /// <param name="propItem"></param>
    /// <param name="propProbability"></param>
    private void CreateProp(GameObject propItem,PropType propType, int propProbability)
    {
        // Props only avoid other prop points and hall barriers, so a power-up may sit on a
        // standing or side barrier point or a coin point. It is raised 1 unit above the point.
        int per = Random.Range(0, 100);
        if (per <= propProbability)
        {
            List<GameObject> notBarrierPointList = new List<GameObject>();
            notBarrierPointList.AddRange(m_PropPointList);
            notBarrierPointList.AddRange(m_HallBarrierPointList);
            List<GameObject> propPoints = GetAvailablePoints(AllPoints, notBarrierPointList);
            if (propPoints.Count <= 0) { return; }
            int propRandom = Random.Range(0, propPoints.Count);
            GameObject propItemCreated= Instantiate(propItem) as GameObject;           
            propItemCreated.transform.parent = propPoints[propRandom].transform;
            propItemCreated.transform.localPosition = Vector3.zero;
            propItemCreated.transform.localRotation = Quaternion.Euler(Vector3.zero);
            propItemCreated.transform.localPosition = new Vector3(propItemCreated.transform.localPosition.x, propItemCreated.transform.localPosition.y + 1, propItemCreated.transform.localPosition.z);
            m_DestroyObjectList.Add(propItemCreated);
            if (!m_PropPointList.Contains(propPoints[propRandom]))
            {
                m_PropPointList.Add(propPoints[propRandom]);
            }
        }
    }

    /// <summary>
    /// 创建各种障碍物
    /// </summary>
    /// <param name="itemList"></param>
    /// <param name="minBarrierCount"></param>
    /// <param name="maxBarrierCount"></param>
    /// <param name="type"></param>
    private void CreateBarrier(List<GameObject> itemList, int minBarrierCount, int maxBarrierCount, int type, List<GameObject> listBarrierPointList, BarrierNames barrierName)
    {
        // Random.Range's int max is exclusive, hence the + 1. The count is also capped by how many
        // pooled objects are idle.
        int barrierCount = Random.Range(minBarrierCount, maxBarrierCount+1);
        List<GameObject> availableObjectList = GetAvailableObjectList(itemList);
        for (int j = 0; j < barrierCount && j < availableObjectList.Count; j++)
        {
            // Points are recomputed each pass, and each placed barrier's point joins the exclusion
            // list, so two barriers of one kind never share a point.
            List<GameObject> barrierPoints = GetAvailablePoints(AllPoints, listBarrierPointList);
            if (barrierPoints.Count <= 0) { return ; }
            int barrierRandom = Random.Range(0, barrierPoints.Count);
            listBarrierPointList.Add(barrierPoints[barrierRandom]);
            GameObject go = availableObjectList[j];
            go.SetActiveRecursively(true);
            go.transform.parent = barrierPoints[barrierRandom].transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_ObjectList.Add(go);
            BarrierDirectTypes newPlayerType;
            // The category lists below are what carry this point to later kinds, since SetProp
            // rebuilds its exclusion list from them.
            if (type == 0) //站立障碍物
            {
                if (!m_StandBarrierPointList.Contains(barrierPoints[barrierRandom]))
                {
                    m_StandBarrierPointList.Add(barrierPoints[barrierRandom]);
                }
                newPlayerType = BarrierDirectTypes.Jump;
            }
            else if (type == 1) //左滑障碍物
            {
                if (!m_LeftBarrierPointList.Contains(barrierPoints[barrierRandom]))
                {
                    m_LeftBarrierPointList.Add(barrierPoints[barrierRandom]);
                }
                newPlayerType = BarrierDirectTypes.Wave;
            }
            else if (type == 2) //右滑障碍物
            {
                if (!m_RightBarrierPointList.Contains(barrierPoints[barrierRandom]))
                {
                    m_RightBarrierPointList.Add(barrierPoints[barrierRandom]);
                }
                newPlayerType = BarrierDirectTypes.Wave;
            }
            else
            {
                if (!m_HallBarrierPointList.Contains(barrierPoints[barrierRandom]))
                {
                    m_HallBarrierPointList.Add(barrierPoints[barrierRandom]);
                }
                newPlayerType = BarrierDirectTypes.Glide;
            }
            if (GetPlayerPrefsValue(barrierName.ToString()) == 0)
            {
                NewPlayerGuide newGuide =go.AddComponent<NewPlayerGuide>();
                newGuide.BarrierNamesKey = barrierName;
                newGuide.BarrierDirectType = newPlayerType;
            }
        }
    }



    /// <summary>
    /// 创建金币
    /// </summary>
    private void CreateGold()
    {
        // Coins only avoid earlier coin points, so they may share a point with a barrier and then
        // adjust to it below.
        int goldCount = Random.Range(MinGoldCount, MaxGoldCount + 1);
        if (goldCount <= 0) { return; }
        GameObject goldItem = null;
        for (int i = 0; i < goldCount; i++)
        {            
            List<GameObject> goldPoints = GetAvailablePoints(AllPoints, m_GoldPointList);
            if (goldPoints.Count <= 0) { return; }         
            int goldRandom = Random.Range(0, goldPoints.Count);
            // goldType 0 takes from ItemCoinsList at height 0.5, and 1 takes from
            // ItemJumpCoinsList at height 0.6. goldLane 0, 1 or 2 shifts local x by -1, 0 or +1.
            int goldType = Random.Range(0, 2);
            int goldLane = Random.Range(0, 3); //0 1 2
            // Over a left barrier the coin goes to lane 2 (x + 1), and over a right one to lane 0
            // (x − 1).
            if (m_LeftBarrierPointList.Contains(goldPoints[goldRandom]))
            {
                goldLane = 2;
            }
            else if (m_RightBarrierPointList.Contains(goldPoints[goldRandom]))
            {
                goldLane = 0;
            }
            // A skipped point is not recorded in m_GoldPointList and still uses up one of the
            // goldCount iterations, so forest roads can end with fewer coins.
            if ((IsForest && m_HallBarrierPointList.Contains(goldPoints[goldRandom])))
            {//如果是树林地块  则不能在滑板障碍物检测
                continue;
            }
            // Forest roads and standing barriers force jump coins, and hall barriers force
            // ItemCoinsList coins. Other points keep the random type.
            if (m_StandBarrierPointList.Contains(goldPoints[goldRandom])|| IsForest)
            {
                goldType = 1;
            }
            else if(m_HallBarrierPointList.Contains(goldPoints[goldRandom]) )
            {
                goldType = 0;
            }
            if (goldType == 0)
            {
                List<GameObject> availableObjectList = GetAvailableObjectList(m_GameManager.ItemCoinsList);
                // An empty pool skips this coin without recording the point.
                if (availableObjectList.Count <= 0) { continue; }
                // Taking the first idle item is enough: it is activated below, so the next
                // GetAvailableObjectList call no longer returns it.
                goldItem = availableObjectList[0];
            }
            else
            {
                List<GameObject> availableObjectList = GetAvailableObjectList(m_GameManager.ItemJumpCoinsList);
                if (availableObjectList.Count <= 0) { continue; }
                goldItem = availableObjectList[0];
            }
            goldItem.SetActiveRecursively(true);
            goldItem.transform.parent = goldPoints[goldRandom].transform;
            goldItem.transform.localPosition = Vector3.zero;
            goldItem.transform.localRotation = Quaternion.Euler(Vector3.zero);
            if (goldType == 0)
            {
                goldItem.transform.localPosition = new Vector3(goldItem.transform.localPosition.x, goldItem.transform.localPosition.y + 0.5f, goldItem.transform.localPosition.z);
            }
            else
            {
                goldItem.transform.localPosition = new Vector3(goldItem.transform.localPosition.x, goldItem.transform.localPosition.y + 0.6f, goldItem.transform.localPosition.z);
            }
            if (goldLane == 0)
            {
                goldItem.transform.localPosition = new Vector3(goldItem.transform.localPosition.x - 1f, goldItem.transform.localPosition.y, goldItem.transform.localPosition.z);
            }
            else if (goldLane == 2)
            {
                goldItem.transform.localPosition = new Vector3(goldItem.transform.localPosition.x + 1f, goldItem.transform.localPosition.y, goldItem.transform.localPosition.z);
            }
            m_ObjectList.Add(goldItem);
            if (!m_GoldPointList.Contains(goldPoints[goldRandom]))
            {
                m_GoldPointList.Add(goldPoints[goldRandom]);
            }
        }
    }


    /// <summary>
    /// 获取List中非激活状态的物体
    /// </summary>
    /// <param name="objList"></param>
    /// <returns></returns>
    private List<GameObject> GetAvailableObjectList(List<GameObject> objList)
    {
        List<GameObject> availableObjectList = new List<GameObject>();
        for (int i = 0; i < objList.Count; i++)
        {
            // Only objects whose own active flag is off are offered, and callers switch each one
            // on as they place it.
            if (!objList[i].active)
            {
                availableObjectList.Add(objList[i]);
            }
        }
        return availableObjectList;
    }
    /// <summary>
    /// 检查需要播放动画和图片的障碍物
    /// </summary>
    /// <param name="barrierNames"></param>
    /// <returns></returns>
    private int GetPlayerPrefsValue(string barrierNames)
    {
        if (PlayerPrefs.HasKey(barrierNames))
        {
            // Reads the first element of the int array saved under the enum name, for example
            // "Barrier_Dog". A missing key counts as 0.
            return PlayerPrefsX.GetIntArray(barrierNames)[0];
        }
        return 0;
    }


    /// <summary>
    /// 从一个集合中除去一个集合中已经存在的GameObject
    /// </summary>
    /// <param name="usedPoints"></param>
    /// <returns></returns>
    private List<GameObject> GetAvailablePoints(GameObject[] allPoints, List<GameObject> usedPoints)
    {
        // Starts from a copy of allPoints, so the road's array is never changed, then removes each
        // used point's entry. The result holds only free points.
        List<GameObject> availablePoints = new List<GameObject>(allPoints);
        for (int i = 0; i < usedPoints.Count; i++)
        {
            GameObject obj = availablePoints.Find(item => item.Equals(usedPoints[i]));
            availablePoints.Remove(obj);
        }
        return availablePoints;
    }
}
