using UnityEngine;

public class ShopControl : MonoBehaviour {
	public int[] Prices;
	public bool[] Owned;
	
	public GameObject ShopKeeper;
	
	void Awake()
	{
		Owned = new bool[Prices.Length];
	}
	
	public void StartShow()
	{
		ShopKeeper.SetActive(true);
		GameControl.TotalMoneyUpdate();
	}
	
	public void BuyDown(int index)
	{
		if(!Owned[index] && GameControl.Money >= Prices[index])
		{
			GameControl.Money -= Prices[index];
			Owned[index] = true;
			PlayerPrefs.SetString(GameControl.Instance.ItemNames[index], "true");
			GameControl.Instance.CanCreateItemIndex.Add(index);
			GameControl.TotalMoneyUpdate();
		}
	}
}
