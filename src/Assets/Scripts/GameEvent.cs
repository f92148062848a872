/*
 * Plain mission record: the constructor sets type, time, rewards, level and description; state
 * starts NOT_STARTED and success false.
 */
using System.Collections.Generic;

//Mision: tipo, tiempo, recompensas y estado
public class GameEvent
{
	public enum EVENT_TYPE
	{
		MAIL,
		THIEF,
		INJURED,
		FIRE,
		BROKEN_CAR,
		EPIDEMY,
		EARTHQUAKE,
		MERCHANT
	}

	public enum EVENT_STATE
	{
		NOT_STARTED,
		IN_PROGRESS,
		/// <summary>
		/// Shares the value 0 with NOT_STARTED, so the two compare equal and ToString may show
		/// either name.
		/// </summary>
		BUILD_NOT_REACHED = NOT_STARTED
	}

	public enum EVENT_LEVEL
	{
		EASY
	}

	public EVENT_TYPE type;
	public float time;
	public List<Reward> rewards;
	public EVENT_LEVEL level;
	public string descrip;
	public EVENT_STATE state = EVENT_STATE.NOT_STARTED;
	public bool success = false;

	public GameEvent(EVENT_TYPE _type, float _time, List<Reward> _rewards, EVENT_LEVEL _level, string _descrip)
	{
		type = _type;
		time = _time;
		rewards = _rewards;
		level = _level;
		descrip = _descrip;
	}
}
