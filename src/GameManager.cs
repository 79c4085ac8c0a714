using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's hub on the main camera: links, the item pools the road draws from, coins and stats
/// in PlayerPrefs, the runner's spawn and the end of a run.
/// </summary>
public class GameManager : MonoBehaviour
{
	public MobileInput MobileInput;
	public PlayerVarManager PlayerVarManager = new PlayerVarManager();
	public GameGUIManager GUIManager;
	public GameAudioControler GameAudioManager;
	//the runner during a run
	[HideInInspector]
	public GameObject Player;
	//the five characters, CharacterTypes order
	public GameObject[] PlayerPrefabs;

	//the pools' inactive instances are kept under this
	public GameObject AllObjectItemParent;
	public GameObject ItemNurse;
	public GameObject ItemTeddyPanda;
	[HideInInspector]
	public GameObject ItemMagnet;
	[HideInInspector]
	public GameObject ItemProtection;
	[HideInInspector]
	public GameObject ItemRocket;
	[HideInInspector]
	public GameObject ItemTimeFunnel;

	//instances of each pooled item
	public int PoolSize = 20;
	[HideInInspector]
	public List<GameObject> ItemRailingBarrierList = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> ItemDogList = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> ItemPliceList = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> ItemCarsList = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> ItemGranyList = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> ItemLeftBarrierList = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> ItemRightBarrierList = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> ItemCandyList = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> ItemFishList = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> ItemCoinsList = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> ItemJumpCoinsList = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> ItemNurseList = new List<GameObject>();

	//the shop's keys, ids as in PropsConfig.xml: 0-3 power-up levels, 4-7 characters owned
	public string[] PropKey = new string[]{"PropMagnet", "PropRocket", "PropProtect", "PropTimeFunnel",
		"PlayerGirl", "PlayerUncle", "PlayerCat", "PlayerRobot"};
	public string PlayerCoinKey = "PlayerCoin";

	string m_BestScoreKey = "BestScore";
	string m_MostCoinsKey = "MostCoins";
	string m_FarthestDistanceKey = "FarthestDistance";
	string m_TotalDistanceKey = "TotalDistance";
	string m_FinishedRunsKey = "FinishedRuns";
	string m_RateShownKey = "RateShown";

	PropManager m_PropManager;

	IEnumerator Start()
	{
		m_PropManager = GameObject.Find("PropManager").GetComponent<PropManager>();

		PropBarrierCoins items = GetComponent<PropBarrierCoins>();
		FillPool(ItemRailingBarrierList, items.GetBarrierItem(BarrierNames.Barrier_Sort));
		FillPool(ItemDogList, items.GetBarrierItem(BarrierNames.Barrier_Dog));
		FillPool(ItemPliceList, items.GetBarrierItem(BarrierNames.Barrier_Police));
		FillPool(ItemCarsList, items.GetBarrierItem(BarrierNames.Barrier_Cars));
		FillPool(ItemGranyList, items.GetBarrierItem(BarrierNames.Barrier_Granny));
		FillPool(ItemLeftBarrierList, items.GetBarrierItem(BarrierNames.Barrier_Left));
		FillPool(ItemRightBarrierList, items.GetBarrierItem(BarrierNames.Barrier_Right));
		FillPool(ItemCandyList, items.GetBarrierItem(BarrierNames.Barrier_Candy));
		FillPool(ItemFishList, items.GetBarrierItem(BarrierNames.Barrier_Fish));
		FillPool(ItemCoinsList, items.Prefab_Coins10);
		FillPool(ItemJumpCoinsList, items.Prefab_JumpCoins10);
		FillPool(ItemNurseList, ItemNurse);

		ItemMagnet = items.GetPropItem(PropType.吸铁石);
		ItemProtection = items.GetPropItem(PropType.保护罩);
		ItemRocket = items.GetPropItem(PropType.火箭);
		ItemTimeFunnel = items.GetPropItem(PropType.沙漏);

		ShowStoredStats();
		GUIManager.CameraInit();

		//GameGUIManager.Start has shown the start screen by the next frame
		yield return null;
		//the rate window, once, at a launch after three finished runs
		if (!GlobalVariables.IsReLoadScene && GetIntValue(m_FinishedRunsKey) >= 3 && !PlayerPrefs.HasKey(m_RateShownKey))
		{
			GUIManager.ShowRateWindow(true);
			PlayerPrefsX.SetIntArray(m_RateShownKey, new int[]{1});
		}
	}

	//PoolSize inactive instances of the prefab
	void FillPool(List<GameObject> pool, GameObject prefab)
	{
		for (int i = 0; i < PoolSize; i++)
		{
			GameObject item = Instantiate(prefab) as GameObject;
			item.transform.parent = AllObjectItemParent.transform;
			item.SetActiveRecursively(false);
			pool.Add(item);
		}
	}

	//a one-element int array key, 0 when not stored
	int GetIntValue(string key)
	{
		if (PlayerPrefs.HasKey(key))
			return PlayerPrefsX.GetIntArray(key)[0];
		return 0;
	}

	//the stats screen and the store's coin text
	void ShowStoredStats()
	{
		int totalCoin = GetPlayerTotalCoin();
		GUIManager.SetGameScore(GetIntValue(m_BestScoreKey), GetIntValue(m_MostCoinsKey), GetIntValue(m_FarthestDistanceKey),
		                        totalCoin, GetIntValue(m_TotalDistanceKey));
		GUIManager.CoinTextShow(totalCoin);
	}

	public int GetPlayerTotalCoin()
	{
		return GetIntValue(PlayerCoinKey);
	}

	public void SetPlayerTotalCoin(int coin)
	{
		PlayerPrefsX.SetIntArray(PlayerCoinKey, new int[]{coin});
	}

	public int GetPropTime(PropType type)
	{
		return m_PropManager.GetPropTime(type);
	}

	//a runner of the picked character; the prefab stands at the road's start
	public GameObject InstantiatePlayer()
	{
		GameObject player = Instantiate(PlayerPrefabs[GUIManager.GetCurrentSelectedPlayer()]) as GameObject;
		//ShowGamePause finds it by this name
		player.name = "Player";
		Player = player;
		return player;
	}

	//the end of a run, after the death animation
	public IEnumerator GameResultAction(int score, int meters, int coins, float delay)
	{
		yield return new WaitForSeconds(delay);

		SetPlayerTotalCoin(GetPlayerTotalCoin() + coins);
		PlayerPrefsX.SetIntArray(m_BestScoreKey, new int[]{Mathf.Max(score, GetIntValue(m_BestScoreKey))});
		PlayerPrefsX.SetIntArray(m_MostCoinsKey, new int[]{Mathf.Max(coins, GetIntValue(m_MostCoinsKey))});
		PlayerPrefsX.SetIntArray(m_FarthestDistanceKey, new int[]{Mathf.Max(meters, GetIntValue(m_FarthestDistanceKey))});
		PlayerPrefsX.SetIntArray(m_TotalDistanceKey, new int[]{GetIntValue(m_TotalDistanceKey) + meters});
		PlayerPrefsX.SetIntArray(m_FinishedRunsKey, new int[]{GetIntValue(m_FinishedRunsKey) + 1});

		GUIManager.SetResultText(score, meters, coins);
		ShowStoredStats();
		GUIManager.ShowGameResult();
	}

	//back to the start screen: GameGUIManager.Start reads the GlobalVariables flags after the reload
	public void GameInit()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	//run again, by the same reload
	public void RestartGame()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
