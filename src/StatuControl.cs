/*
 * Each frame, while the panel is fully opaque, this shows the player's three need stats as
 * percentages of the current level's targets and fills five sliders. The sliders show those same
 * three ratios, experience progress and the average of six dirt values. All values are read from
 * the shared playerProperties.myProp object. Otherwise the sliders are set to zero.
 */
using UnityEngine;

public class StatuControl : MonoBehaviour {
	public UILabel LRadost;
	public UILabel LTonus;
	public UILabel Lsytost;
	public UISliderAdv SlExp;
	public UISliderAdv SlDirt;
	public UISliderAdv SlSyt;
	public UISliderAdv SlHap;
	public UISliderAdv SlEn;
	public UIPanel selfPanel;
	
	// Update is called once per frame
	void Update () {
	
		// Exact equality means a panel that is partly faded counts as hidden.
		if(selfPanel.alpha==1)
		{
			// Example: radost 45 against a target of 60 rounds to 75 and shows "75", while 90
			// gives 150 and shows "100". myLevel-1 suggests level numbers start at 1.
			if(Mathf.RoundToInt(playerProperties.myProp.radost/playerProperties.myProp.radostPtInLevArr[playerProperties.myProp.myLevel-1]*100f)>100)
				LRadost.text="100";
			else
				LRadost.text=""+Mathf.RoundToInt(playerProperties.myProp.radost/playerProperties.myProp.radostPtInLevArr[playerProperties.myProp.myLevel-1]*100f);
			if(Mathf.RoundToInt(playerProperties.myProp.tonus/playerProperties.myProp.tonusPtInLevArr[playerProperties.myProp.myLevel-1]*100f)>100)
				LTonus.text="100";
			else
				LTonus.text=""+Mathf.RoundToInt(playerProperties.myProp.tonus/playerProperties.myProp.tonusPtInLevArr[playerProperties.myProp.myLevel-1]*100f);
			if(Mathf.RoundToInt(playerProperties.myProp.sitost/playerProperties.myProp.sitostPtInLevArr[playerProperties.myProp.myLevel-1]*100f)>100)
				Lsytost.text="100";
			else
				Lsytost.text=""+Mathf.RoundToInt(playerProperties.myProp.sitost/playerProperties.myProp.sitostPtInLevArr[playerProperties.myProp.myLevel-1]*100f);
			
			
			// Unlike the labels, slider values are not capped at 1 here.
			SlHap.sliderValue=playerProperties.myProp.radost/playerProperties.myProp.radostPtInLevArr[playerProperties.myProp.myLevel-1];
			SlSyt.sliderValue=playerProperties.myProp.sitost/playerProperties.myProp.sitostPtInLevArr[playerProperties.myProp.myLevel-1];
			SlEn.sliderValue=playerProperties.myProp.tonus/playerProperties.myProp.tonusPtInLevArr[playerProperties.myProp.myLevel-1];
			// The cast makes the division floating-point, so partial progress is kept.
			SlExp.sliderValue=(float)playerProperties.myProp.myOpit/playerProperties.myProp.opitPtInLevArray[playerProperties.myProp.myLevel-1];
			// The six entries are averaged and divided by 100, so entries of 0–100 map to 0–1. For
			// example, all entries at 50 give 0.5.
			SlDirt.sliderValue=(playerProperties.myProp.dirtyArray[0]+playerProperties.myProp.dirtyArray[1]+playerProperties.myProp.dirtyArray[2]+playerProperties.myProp.dirtyArray[3]+playerProperties.myProp.dirtyArray[4]+playerProperties.myProp.dirtyArray[5])/6f/100f;;
		}
		else
		{
			// Labels are left unchanged, so they keep their last text while the panel is hidden.
			SlHap.sliderValue=0;
			SlSyt.sliderValue=0;
			SlEn.sliderValue=0;
			SlExp.sliderValue=0;
			SlDirt.sliderValue=0;
		}
	}
}
