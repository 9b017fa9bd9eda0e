/*
 * Each frame, ties a child object's active state to this object's UIPanel alpha: alpha 0 hides the
 * child and zeroes cPanel, alpha 1 shows both.
 */
using UnityEngine;

public class ChildPanelControl : MonoBehaviour {

	public GameObject childPanel;
	public UIPanel cPanel;
	
	private UIPanel self;
	
	void Start () {
		self = gameObject.GetComponent <UIPanel>();
	}
	
	void Update () {
		// Only the exact alphas 0 and 1 switch anything; an alpha in between leaves the child as
		// it is.
		if (childPanel.activeSelf == true & self.alpha == 0)
		{
			if (cPanel != null)
			{
				cPanel.alpha = 0;
			}
			childPanel.SetActive(false);
		}
		else if(childPanel.activeSelf == false & self.alpha == 1)
		{
			childPanel.SetActive(true);
			if (cPanel != null)
			{
				cPanel.alpha = 1;
			}
		}
	}
}
