/*
 * Static tables of price rows giving name, required level and price. NewWardrobe matches hats,
 * shoes and ties to these by exact texture name through FindeInPrice, so table order does not
 * matter there. An unlisted item gets level 0 and price 1000000.
 */
using UnityEngine;

/// <summary>
/// One price row; the constructor takes name, level and price in that order.
/// </summary>
public struct ThingPrice
{
	public string Name;
	public int LevelRequred;
	public int Price;
	public ThingPrice(string name, int lr, int pr)
	{
		Name = name;
		LevelRequred = lr;
		Price = pr;
	}
}
public class PriceList {
	
	public static ThingPrice[] miniGamesPrice = new ThingPrice[]
	{
		new ThingPrice("MemoryGame",0,0),
		new ThingPrice("RocketBoyGame",0,100),
		new ThingPrice("puzzleWinx",0,100),
		new ThingPrice("PuzzleScene",0,100),
		new ThingPrice("falling_ball",0,100)
	};

	public static ThingPrice[] SkinsPrice = new ThingPrice[]
	{
		new ThingPrice("enderman_01",1,0),
		new ThingPrice("enderman_02",2,200),
		new ThingPrice("enderman_03",2,250),
		new ThingPrice("enderman_04",3,300),
		new ThingPrice("enderman_06",4,350),
		new ThingPrice("enderman_07",4,400),
		new ThingPrice("enderman_08",5,400),
		new ThingPrice("enderman_09",5,450),
		new ThingPrice("enderman_10",6,500),
		new ThingPrice("enderman_11",7,500),
		new ThingPrice("enderman_12",7,500),
		new ThingPrice("enderman_13",8,550),
		new ThingPrice("enderman_14",8,550),
		new ThingPrice("enderman_15",9,600),
		new ThingPrice("enderman_16",10,700)
	};
	
	// name , lvl , price .
	public static ThingPrice[] hatsPrice = new ThingPrice[]
	{
		new ThingPrice("Bcap2_0", 2, 200),
		new ThingPrice("Ccap_1", 3, 200),
		new ThingPrice("Dhat_0", 4, 350),
		new ThingPrice("Ehat_1", 4, 300),
		new ThingPrice("Fchristmascap_0", 5, 300),
		new ThingPrice("Gheadphones_0", 6, 400)
	};

	/// <summary>
	/// Names must equal the texture names under Accessories/Shoes exactly, including the part after
	/// "_".
	/// </summary>
	public static ThingPrice[] shoesPrice = new ThingPrice[]
	{
		new ThingPrice("Bboot_4", 2, 100),
		new ThingPrice("Cboot_0", 3, 100),
		new ThingPrice("Dboot_1", 4, 150),
		new ThingPrice("Eboot_2", 4, 150),
		new ThingPrice("Fboot_5", 5, 200),
		new ThingPrice("Gboot_3", 6, 250)
	};
	
	public static ThingPrice[] tiesPrice = new ThingPrice[]
	{
		new ThingPrice("Btie_4", 2, 50),
		new ThingPrice("Ctie_0", 3, 50),
		new ThingPrice("Etie_1", 4, 80),
		new ThingPrice("Dtie_5", 4, 80),
		new ThingPrice("Ftie_3", 5, 100),
		new ThingPrice("Gtie_2", 6, 120)
	};
	
}
