/*
 * Mutable record for one accessory: the loaders create it with level and price 0, FindeInPrice
 * fills both from PriceList, and BuyBtnClicked sets Buyed through SetBuyed.
 */
using UnityEngine;

public class Thing
{
	public string Name;
	public string Model;
	public Texture2D ThingTex;
	public int LevelRequred;
	public int Price;
	public bool Buyed;
	public Thing(string name, string model, Texture2D tex, int lr, int pr, bool bd)
	{
		Name = name;
		Model = model;
		ThingTex = tex;
		LevelRequred = lr;
		Price = pr;
		Buyed = bd;
	}

	public void SetPrice(int price)
	{
		Price = price;
	}

	public void SetLevel(int level)
	{
		LevelRequred = level;
	}

	public void SetBuyed(bool buyed)
	{
		Buyed = buyed;
	}

}
