//Recompensa de una mision
public class Reward
{
	public enum REWARD_TYPE
	{
		MONEY,
		COINS,
		APPEAL,
		CLEANING,
		POPULATION
	}

	public REWARD_TYPE type;
	public int value;

	public Reward(REWARD_TYPE _type, int _value)
	{
		type = _type;
		value = _value;
	}

	//Suma el valor a su estadistica
	public void getReward(float wait_time)
	{
		// Maps the type to a stat name for increaseStat: APPEAL, CLEANING and POPULATION get their
		// own names, while MONEY and COINS both fall through to coins.
		string stat_name = "coins";
		if (type == REWARD_TYPE.APPEAL)
			stat_name = "appeal";
		else if (type == REWARD_TYPE.CLEANING)
			stat_name = "cleanning";
		else if (type == REWARD_TYPE.POPULATION)
			stat_name = "population";
		EventsActivity.getInstance().Main_GUI.increaseStat(stat_name, value, wait_time);
	}
}
