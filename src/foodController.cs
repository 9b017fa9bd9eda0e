/*
 * Holds food and drink prefabs, and Start fills their price tables, overwriting any inspector
 * values. Arrays pair by index, so food 0 costs 5 with sitost 20, and drink 0 costs 200 with
 * property 150.
 */
using UnityEngine;


public class foodController : MonoBehaviour {

	public static foodController thisScript;

	public GameObject[] foodPrefabs;
	[HideInInspector]public int[] foodPriceArray;
	[HideInInspector]public int[] foodSitostPtArray;

	public GameObject[] drinkPrefabs;
	[HideInInspector]public int[] drinkPriceArray;
	[HideInInspector]public int[] drinkPropertyArray;

	public GameObject brushPrefab;
	public GameObject brushColliderPrefab;

	// Use this for initialization
	void Start () {
		thisScript = this;
		foodPriceArray = new int[]{5,8,15,25,50,80,110,150};
		foodSitostPtArray = new int[]{20,30,50,70,90,120,160,200};

		drinkPriceArray = new int[]{200,300,400,600,600,20000};
		drinkPropertyArray = new int[]{150,250,400,800,100,1};
	}
	
	// Update is called once per frame
	void Update () {
	}
}
