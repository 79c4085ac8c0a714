/*
 * Loads the power-up shop configuration from an XML resource, keeps each item's purchase level in
 * PlayerPrefs, and refreshes the shop GUI and coin total after each purchase. Start fills
 * GamePropConfig and finds the GameManager, whose PropKey array names the PlayerPrefs keys, before
 * PropInfoInit reads both. Indices 0–3 are upgradable items with levels 1–5, and indices 4–7 are
 * characters bought once. A level is stored as the first element of an int array.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class PropManager : MonoBehaviour
{


	/// <summary>
	/// Holds one entry per XML element, in document order. A prop's id is its index here, so the
	/// XML order must match PropKey and the GUI slots.
	/// </summary>
	public List<Prop> GamePropConfig;
	public GameGUIManager m_GUIManager;
	private GameManager m_GameManager;


	void Start ()
	{		
		GamePropConfig = GetPropsConfig ("PropsConfig");
		m_GameManager = Camera.mainCamera.GetComponent<GameManager> ();
		PropInfoInit ();

	}
	/// <summary>
	///  初始化道具信息
	/// </summary>
	public void PropInfoInit ()
    {
        // Level 0 means never bought. The progress bar is 0.2 per level, so level 3 shows 0.6 with
        // Price[3] as the next price, and level 5 shows 1.0 with MAX.
        for (int i = 0; i < 4; i++)
        {
            int level = 0;
            int price = 0;
            if (PlayerPrefs.HasKey(m_GameManager.PropKey[i]))
            {
                level = PlayerPrefsX.GetIntArray(m_GameManager.PropKey[i])[0];
                if (level < 5)
                {
                    price = GamePropConfig[i].Price[level];
                }
            }
            else
            {
                //第一次购买时 设置下一次的价格
                price = GamePropConfig[i].Price[0];
            }
            if (level < 5)
            {
                m_GUIManager.SetNormalPropStatus(i, 0.2f * level, price.ToString(), level != 0, GamePropConfig);
            }
            else
            {
                m_GUIManager.SetNormalPropStatus(i, 0.2f * level, "MAX", level != 0, GamePropConfig);
            }
        }
        for (int i = 4; i < 8; i++)
        {
            m_GUIManager.SetPlayerPropStatus(i, GamePropConfig);
        }
	}
	/// <summary>
	/// 购买常规类道具 火箭 吸铁石 护盾 计时器
	/// </summary>
	/// <param name="propID">Prop I.</param>
	public void BuyNormalPropsAction (int propID)
    {
		bool isBuySuccess = false; //是否可以买
		int level = 0;
		bool isFirstBuy=false; //是否首次购买
		int price=0;
		int haveCoin = 0;
		if (PlayerPrefs.HasKey (m_GameManager.PlayerCoinKey))
        {
			haveCoin = m_GameManager.GetPlayerTotalCoin ();
		}	
		// The stored level has not been read yet and level is still 0, so this first gate compares
		// the coins with the base Price[0]. A player below that price leaves before anything is
		// saved.
		price=GamePropConfig[propID].Price[level];
		if (haveCoin < price) { //不符合购买金币条件 直接返回
            
			return;
		}

        //playerPrefs 存储格式
        //int[]——propLevel(道具的级别)
		if (PlayerPrefs.HasKey (m_GameManager.PropKey [propID])) { //存储过该值
			level= PlayerPrefsX.GetIntArray( m_GameManager.PropKey [propID])[0];			
            Debug.LogWarning("level"+level);
			// Levels 0–4 go up by one if the player can afford it: stored 2 with Price[2] = 300
			// and 500 coins becomes level 3 with 200 coins left. A stored 5 leaves isBuySuccess
			// false, so no coins are taken.
			if(level<=4){
				price=GamePropConfig[propID].Price[level];
				if(haveCoin>=price){ //符合购买条件 
					level=level+1;//下次升级后的级别
					isBuySuccess=true;
				}
			}
		
		} else {
			price=GamePropConfig[propID].Price[level];
			isFirstBuy=true;
			isBuySuccess=true;
			level=1; //第一次购买，级别=1
		}
		//进行购买后的更新
		PlayerPrefsX.SetIntArray(m_GameManager.PropKey[propID],new int[]{level});
		if(isBuySuccess && haveCoin>=price){
			haveCoin=haveCoin-price;
			m_GameManager.SetPlayerTotalCoin(haveCoin);
			m_GUIManager.CoinTextShow(haveCoin);
		}
		if(level<5){//购买后，下一次的付款价格，当级别为满级时，取第五级的价格
			price=GamePropConfig[propID].Price[level];
			m_GUIManager.SetNormalPropStatus (propID, 0.2f * level, price.ToString (), isFirstBuy, GamePropConfig);
		}else{
			m_GUIManager.SetNormalPropStatus (propID, 0.2f * level, "MAX", isFirstBuy, GamePropConfig);
		}
	}
	/// <summary>
	/// 购买人物道具 4个角色
	/// </summary>
	/// <param name="propID">Prop I.</param>
	public void BuyPlayerPropsAction (int propID)
    {
		int haveCoin = 0;
		if (PlayerPrefs.HasKey(m_GameManager.PlayerCoinKey)) {
			haveCoin = m_GameManager.GetPlayerTotalCoin();
		}
		int price=GamePropConfig[propID].Price[0];
		// A character is sold only once. An existing key, or fewer coins than Price[0], leaves
		// everything unchanged.
		if (!PlayerPrefs.HasKey(m_GameManager.PropKey[propID]) && haveCoin >= price)
        {
			haveCoin -= price; //金币更新
            //playerPrefs 存储格式
            //int[]——propLevel(道具的级别)
            PlayerPrefsX.SetIntArray(m_GameManager.PropKey[propID], new int[] { 1});
			m_GameManager.SetPlayerTotalCoin (haveCoin);
			m_GUIManager.CoinTextShow(haveCoin);			
			m_GUIManager.SetPlayerPropStatus (propID, GamePropConfig);//更新购买后的图标状态
		}

	}
	
	private List<Prop> GetPropsConfig (string xml) //接收C#的数据类型
    {
		List<Prop> PropConfig = new List<Prop>();		
		TextAsset textAsset = (TextAsset)Resources.Load ("XML/" + xml, typeof(TextAsset)); //加载xml文件在预设体中读取
		
		XmlDocument xmlDoc = new XmlDocument ();
		// A null resolver stops the parser from fetching external entities or DTDs.
		xmlDoc.XmlResolver = null;
		
		xmlDoc.LoadXml (textAsset.text);
		
		foreach (XmlElement element in xmlDoc.DocumentElement)
        {
			Prop prop = new Prop ();
            prop.Name = element.Attributes["name"].Value;
            // Both time and price must hold at least five '|'-separated integers. Fewer raise
            // IndexOutOfRangeException, non-numbers raise FormatException, and extra values are
            // ignored.
            string[] temptime = element.Attributes["time"].Value.Split('|');
            prop.Time = new int[5];
            for (int j = 0; j < 5; j++) {
                prop.Time[j] = int.Parse(temptime[j]);
            }
            string[] tempprice = element.Attributes["price"].Value.Split('|');
            prop.Price = new int[5];
            for (int j = 0; j < 5; j++)
            {
                prop.Price[j] = int.Parse(tempprice[j]);
            }

            prop.Info=new string[2];
			
			prop.Info[0]=element.Attributes["info0"].Value;
			prop.Info[1]=element.Attributes["info1"].Value;
		 		
			PropConfig.Add (prop);
		}
		return PropConfig;
	}	
	/// <summary>
	/// 获取拥有的道具时间
	/// </summary>
	/// <returns>The prop time.</returns>
	/// <param name="type">Type.</param>
	public int GetPropTime(PropType type)
    {
		int typeValue = (int)type;
		int propTime = 0;
		if (PlayerPrefs.HasKey(m_GameManager.PropKey[typeValue]))
        {
			int level = PlayerPrefsX.GetIntArray(m_GameManager.PropKey[typeValue])[0];
            // Levels run 1–5 once bought, so level 1 reads Time[0] and level 5 reads Time[4]. A
            // prop with no key returns 0.
            propTime = GamePropConfig[typeValue].Time[level - 1]; //获取道具time
		}
		return propTime;
	}
}
/// <summary>
/// The values are the power-ups' ids 0-3 (the order of the store's buy buttons), used as indices
/// into PropKey and GamePropConfig.
/// </summary>
public enum PropType
{
	吸铁石 = 0,
	保护罩 = 2,
	火箭 = 1,
	沙漏 = 3
}
