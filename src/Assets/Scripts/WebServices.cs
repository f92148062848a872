/*
 * Sends usage events to a web service. sendWebService refreshes the user id, date and OS fields,
 * then starts a coroutine that posts a form holding an action name and those fields. Only the
 * first-session request reads the reply.
 */
using UnityEngine;
using System.Collections;

public class WebServices : MonoBehaviour {
	string ws_url = "http://stats.example/app/web_services/web_service.php";

	long id_user = 112;
	string OS = "Win";
	string date = string.Empty;

	public enum WS_TYPE{
		FIRST_SESSION,
		NEXT_SESSION,
		TUTORIAL,
		BUYER
	};

	/// <summary>
	/// Loads the stored user id. On first run, it instead builds one by appending a random 0 to 99
	/// suffix to the whole seconds elapsed since a fixed reference time, then stores it; 1000
	/// seconds and 7 give 10007. OS is then set to Android whatever its initial value.
	/// </summary>
	void configureParams()
	{
		if(AppPlayerPrefs.getValue("id_user", AppPlayerPrefs.PARAM_TYPE.STRING) == "")
		{
			string random_string = Random.Range(0,100).ToString();
			id_user = System.Int64.Parse(((int)(System.DateTime.UtcNow.Subtract(new System.DateTime(2015, 9, 1))).TotalSeconds).ToString() + random_string);
			AppPlayerPrefs.recordValue("id_user", id_user.ToString(), AppPlayerPrefs.PARAM_TYPE.STRING);
		}
		else
		{
			id_user = System.Int64.Parse(AppPlayerPrefs.getValue("id_user", AppPlayerPrefs.PARAM_TYPE.STRING));
		}

		// Local date in day-month-year form, sent as the session date.
		date = System.DateTime.Now.ToString("dd-MM-yyyy");

		OS = "Android";
	}

	/// <summary>
	/// Runs configureParams before each request, so every form carries the stored id and today's
	/// date. id_tutorial is only sent for TUTORIAL.
	/// </summary>
	public void sendWebService(WS_TYPE type, int id_tutorial = 0)
	{
		configureParams();

		if(type == WS_TYPE.FIRST_SESSION)
		{
			StartCoroutine( firstSession() );
		}
		else if(type == WS_TYPE.NEXT_SESSION)
		{
			StartCoroutine( nextSession() );	
		}
		else if(type == WS_TYPE.TUTORIAL)
		{
			StartCoroutine( tutorialCompleted(id_tutorial) );	
		}
		else if(type == WS_TYPE.BUYER)
		{
			StartCoroutine( setBuyerUser() );	
		}
	}

	IEnumerator firstSession()
	{
		WWWForm form = new WWWForm();
		
		form.AddField("action", "new_user");
		form.AddField("id_user", id_user.ToString());
		form.AddField("OS", OS);
		form.AddField("Lang", AppPlayerPrefs.language);
		form.AddField("First_session", date);

        WWW www = new WWW(ws_url, form.data);
        yield return www;

        // The sent flag is stored only when the reply is exactly ok; any other reply leaves it
        // unset.
        if( www.text == "ok" )
		{
			AppPlayerPrefs.recordValue("first_session_send", "true", AppPlayerPrefs.PARAM_TYPE.STRING);
		}
	}

	/// <summary>
	/// The reply is awaited but never checked.
	/// </summary>
	IEnumerator nextSession()
	{
		WWWForm form = new WWWForm();
		
		form.AddField("action", "new_session");
		form.AddField("id_user", id_user.ToString());
		form.AddField("Last_session", date);
		
		WWW www = new WWW(ws_url, form.data);
		
		yield return www;
	}

	IEnumerator tutorialCompleted(int id_tutorial)
	{
		WWWForm form = new WWWForm();
		
		form.AddField("action", "tutorial_completed");
		form.AddField("id_user", id_user.ToString());
		form.AddField("id_tutorial", id_tutorial.ToString());
		
		WWW www = new WWW(ws_url, form.data);
		
		yield return www;
	}

	IEnumerator setBuyerUser()
	{
		WWWForm form = new WWWForm();
		
		form.AddField("action", "buyer_user");
		form.AddField("id_user", id_user.ToString());
		
		WWW www = new WWW(ws_url, form.data);
		
		yield return www;
	}
}
