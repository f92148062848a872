using UnityEngine;

/*! 
 * \brief This GUI manages the feedbacks of some actions of the user.
 * 
 * Shows feedbacks when the user wins coins, karma or food.
 * This GUI is related with EventGUI.
 */
public class FeedbackGUI : MonoBehaviour
{
	public Transform feedback_GUI; //< GUI where the feedbacks are shown.

	// Function called on the boot of the game.
	// Finds the GUI where the feedbacks are shown.
	void Start ()
	{
		// The lookup replaces any transform assigned in the inspector.
		feedback_GUI = GameObject.Find ("/Canvas/FeedbackGUI").transform;
	}

	//! Show a feedback in the GUI.
	/*!
	 * \param key Reward type.
	 * \param _position Position of the feedback.
	 * \param number Number of feedbacks to show.
	 */
	public void feedbackAnim (Reward.REWARD_TYPE key, Vector3 _position = new Vector3 (), int number = 1)
	{
		for (int a = 0; a < number; a ++) {
			// The template name is the enum name plus "_feedback", so COINS becomes
			// "COINS_feedback".
			GameObject tmp_GO = (GameObject)Instantiate (TemplatesActivity.getInstance ().getTemplateGObyName (key.ToString () + "_feedback"));
			// Setting parent keeps the world pose, so local position and scale are reset
			// afterwards to start at the GUI origin.
			tmp_GO.transform.parent = feedback_GUI;
			tmp_GO.transform.localPosition = new Vector3 (0, 0, 0);
			tmp_GO.transform.localScale = new Vector3 (1, 1, 1);
			tmp_GO.GetComponent<TweenPositionAnimation> ().iniAnim (_position, false);
		}
	}
}
