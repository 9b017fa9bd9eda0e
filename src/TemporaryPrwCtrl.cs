/*
 * Runs a skin preview screen drawn with Unity's immediate-mode GUI. Start loads every texture
 * under Resources "Skins/MCSkins" into objs and lays out the button rectangles, scaled against a
 * 768-pixel reference width. While showEnabled is set, OnGUI activates ModelPrefab once and
 * applies the texture at CurrentTextureIndex. The left and right buttons step through the loaded
 * textures with wraparound, back loads scene 1, and export saves the current texture under its
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class TemporaryPrwCtrl : MonoBehaviour
{
	public int CurrentTextureIndex;

	public Controller mainController;
	public PreviewController previewControl;

	public GameObject ModelPrefab;
	public GameObject ModelPrefab1;
	Vector3 rememberedScale;
	public bool showEnabled;
	private object[] objs;

	public Texture2D plashkaTop;
	
	public GUIStyle leftBtn;
	public GUIStyle rightBtn;
	public GUIStyle exportBtn;
	public GUIStyle backBtn;
	
	private Rect leftRectBtn;
	private Rect rightRectBtn;
	private Rect exportRectBtn;
	private Rect backRectBtn;
	private Rect rectPlashkaTop;

	public List<string> arrNameSkin=new List<string>();

	/// <summary>
	/// Static initializer computed once from the screen width, e.g. a 1536-pixel-wide screen gives
	/// 2, doubling every sprite's drawn size.
	/// </summary>
	private  static float koefMashtab=Screen.width/768f;

	// Use this for initialization
	void Start ()
	{
		mainController = GetComponent<Controller> ();
		previewControl = mainController.objPeople.GetComponent<PreviewController> ();
		objs = Resources.LoadAll("Skins/MCSkins", typeof(Texture));

		rectPlashkaTop=new Rect(Screen.width*0.5f-plashkaTop.width*koefMashtab*0.5f,0,plashkaTop.width*koefMashtab,plashkaTop.height*koefMashtab);
		// Places the back button one and a half button widths in from the right edge, vertically
		// centred inside the top bar.
		backRectBtn=new Rect(Screen.width-backBtn.normal.background.width*koefMashtab-backBtn.normal.background.width*koefMashtab/2,(rectPlashkaTop.height-backBtn.normal.background.height*koefMashtab)/2,backBtn.normal.background.width*koefMashtab,backBtn.normal.background.height*koefMashtab);
		leftRectBtn=new Rect(0,Screen.height*0.5f-(leftBtn.normal.background.height*0.5f)*koefMashtab,leftBtn.normal.background.width*koefMashtab,rightBtn.normal.background.height*koefMashtab);
		rightRectBtn=new Rect(Screen.width-rightBtn.normal.background.width*koefMashtab,leftRectBtn.y,leftRectBtn.width,leftRectBtn.height);
		exportRectBtn=new Rect(Screen.width*0.5f-exportBtn.normal.background.width*koefMashtab*0.5f,Screen.height-exportBtn.normal.background.height*koefMashtab*1.5f,exportBtn.normal.background.width*koefMashtab,exportBtn.normal.background.height*koefMashtab);
	}
	/// <summary>
	/// Only stores the index; the model shows it when it is next activated or when a left or right
	/// press reapplies a texture.
	/// </summary>
	public void ShowSkin(int idx){
		CurrentTextureIndex=idx;
	}


		

		// Update is called once per frame
		void Update()
		{
			
		}

		void OnGUI()
		{
			GUI.depth = 1;
			
			
			if (showEnabled) {
				// The texture is applied only on the frame the model switches from inactive to
				// active, so later frames keep whatever texture was last applied.
				if (!ModelPrefab.activeSelf) {
					ModelPrefab.SetActive (true);
					PreviewController.SetTextureRecursivelyFrom (ModelPrefab, objs[CurrentTextureIndex] as Texture);
				}
				
				GUI.DrawTexture (rectPlashkaTop, plashkaTop, ScaleMode.ScaleAndCrop);
				if (GUI.Button (backRectBtn, string.Empty, backBtn)) {
					Application.LoadLevel (1);
				}
				if (GUI.Button (leftRectBtn, string.Empty, leftBtn)) {
					// Wraps both ways: with 5 textures, left from 0 goes to 4 and right from 4
					// goes to 0.
					if (CurrentTextureIndex > 0) {
						CurrentTextureIndex--;
					} else {
						CurrentTextureIndex = objs.Length-1;
					}
					PreviewController.SetTextureRecursivelyFrom (ModelPrefab, objs[CurrentTextureIndex] as Texture);
				}
				if (GUI.Button (rightRectBtn, string.Empty, rightBtn)) {
					if (CurrentTextureIndex < objs.Length-1) {
						CurrentTextureIndex++;
					} else {
						CurrentTextureIndex = 0;
					}
					PreviewController.SetTextureRecursivelyFrom (ModelPrefab, objs[CurrentTextureIndex] as Texture);
				}

				if (GUI.Button (exportRectBtn, string.Empty, exportBtn)) {
					// The saved name is the index as text, e.g. "3" for the fourth loaded texture.
					SkinsManager.SaveTextureWithName (objs[CurrentTextureIndex] as Texture2D, CurrentTextureIndex.ToString(), true);
				}
			}
		}


}
