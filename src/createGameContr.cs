using UnityEngine;

public class createGameContr : MonoBehaviour {

	public GameObject contrPrefab;

	private GameObject myContrObj;
	private playerProperties plProps;

	// Use this for initialization
	void Start () {
		// Spawns the controller only when none tagged tagNotDestrContr exists, so the prefab must
		// carry that tag.
		myContrObj = GameObject.FindGameObjectWithTag("tagNotDestrContr");
		if (myContrObj==null)
		{
			myContrObj =(GameObject) Instantiate(contrPrefab,new Vector3(0f,0f,-10f),Quaternion.identity);
		}
		plProps = myContrObj.GetComponent<playerProperties>();
	}

	// Update is called once per frame
	void Update () {
	}
}
