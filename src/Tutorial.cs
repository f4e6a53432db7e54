using UnityEngine;

public class Tutorial : MonoBehaviour {

	public GameObject[] tutorialPanel;
	public GameObject LeftButton, RightButton;
	private int current;

	public void SetCurrentPanel(int value)
	{
		// value is a step, typically +1 or -1; current is not clamped, so stepping past either end
		// leaves no panel active.
		current += value;
		// With one panel, index 0 equals Length-1, so the right button is hidden and the left
		// one shown.
		if(current == tutorialPanel.Length-1) {
			RightButton.SetActive (false);
			LeftButton.SetActive (true);
		}
		else if (current == 0) {
			LeftButton.SetActive (false);
			RightButton.SetActive (true);
		}
		else {
			RightButton.SetActive (true);
			LeftButton.SetActive (true);
		}
		for (int i = 0; i < tutorialPanel.Length; i++) {
			if(current == i)
			{
				tutorialPanel[i].SetActive (true);
			}
			else
			{
				tutorialPanel[i].SetActive (false);
			}
		}
	}

	void OnDisable()
	{
		// Reset on disable so reopening starts at the first page, with only the right button.
		current = 0;
		LeftButton.SetActive (false);
		RightButton.SetActive (true);
		for (int i = 0; i < tutorialPanel.Length; i++) {
			if (current == i) {
				tutorialPanel [i].SetActive (true);
			} else {
				tutorialPanel [i].SetActive (false);
			}
		}
	}

}
