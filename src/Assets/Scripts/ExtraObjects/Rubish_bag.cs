using UnityEngine;

public class Rubish_bag : MonoBehaviour {

	public GameObject bag1;
	public GameObject bag2;

	/// <summary>
	/// Both bags start hidden, so only saved flags or production show them.
	/// </summary>
	void Awake () {
		hideBags();
	}

	// Mostra una bossa de brossa més
	public void showBag() {
		// bag1 fills first; after that every call sets bag2.
		if (bag1.activeSelf) {
			bag2.SetActive(true);
		}		
		else {
			bag1.SetActive(true);
		}
	}

	// Amaga les bosses de brossa
	public void hideBags() {
		bag1.SetActive(false);
		bag2.SetActive(false);
	}

	public void clickRubishBag() {
		// Tutorial bags are not cleaned; any other bag needs a RubishPoint on its parent.
		if (!transform.parent.name.Contains("Rubbish_tutorial"))
			transform.parent.GetComponent<RubishPoint>().CleanRubish();
	}
}
