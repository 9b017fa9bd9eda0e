using UnityEngine;

/// <summary>
/// The training panel: InitTrainig shows it with its finger moving; a click on the panel ends
/// the training.
/// </summary>
public class TrainerScript : MonoBehaviour {

	public static TrainerScript thisScr;

	public bool training;

	private UIPanel panel;
	private FingerMover finger;

	void Awake () {
		thisScr = this;
		panel = GetComponent<UIPanel>();
		finger = GetComponentInChildren<FingerMover>();
	}

	public void InitTrainig()
	{
		training = true;
		panel.alpha = 1;
		finger.moving = true;
	}

	void OnClick()
	{
		training = false;
		panel.alpha = 0;
		finger.moving = false;
	}
}
