using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class MissionTests
{
	readonly ITestOutputHelper o;
	public MissionTests(ITestOutputHelper o) { this.o = o; }

	void Walk(Game game, GameObject who, float x, float z)
	{
		for (int i = 0; i < 25; i++)
		{
			Vector3 to = new Vector3(x, 0, z), at = who.transform.position;
			if (Vector3.Distance(at, to) < 1) return;
			game.Do("tap " + Step(at, to), "wait 1");
			o.WriteLine("  at " + who.transform.position);
		}
	}
	static string Step(Vector3 at, Vector3 to)
	{
		Vector3 d = to - at, p = d.magnitude > 8 ? at + d.normalized * 8 : to;
		return p.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " 0 " + p.z.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}
	void Offer(Game game, GameEvent.EVENT_TYPE t)
	{
		for (int i = 0; i < 8; i++)
		{
			game.Do("click /Canvas/MainGUI/start_mission", "wait 5");
			if (EventsActivity.getInstance().current_events[0].type == t) break;
			game.Do("click /Canvas/EventGUI/MissionGUI/start", "wait 125", "click /Canvas/EventGUI/FailGUI/ok", "wait 20");
		}
	}

	[Fact]
	public void ScratchThief()
	{
		using (Game game = Game.After(4, 1000, "Police Station_enabled=1", "Policeman_enabled=1", "Policewoman_enabled=1"))
		{
			game.Do("wait 3", "click /Canvas/TitleGUI/start", "wait 2", "click /Canvas/RewardsGUI/close", "wait 20");
			Offer(game, GameEvent.EVENT_TYPE.THIEF);
			GameObject th = GameObject.Find("/PNJs/Thief"), pm = GameObject.Find("/Agents/Policeman");
			o.WriteLine(game.Do("click /Canvas/EventGUI/MissionGUI/start", "tap /Agents/Policeman", "wait 1"));
			for (int i = 0; i < 10 && th.transform.parent.name == "PNJs"; i++)
			{
				o.WriteLine("thief " + th.transform.position);
				Walk(game, pm, th.transform.position.x, th.transform.position.z);
			}
			o.WriteLine(game.Screen);
			Walk(game, pm, 124, 106);
			game.Do("wait 4");
			o.WriteLine(game.Screen + " thief " + th.activeSelf + th.transform.parent.name);
			o.WriteLine(game.Do("click /Canvas/EventGUI/RewardGUI/collect", "wait 3") + Game.Coins + " appeal " + PlayerPrefs.GetInt("appeal"));
		}
	}
	
	[Fact]
	public void ScratchInjured()
	{
		using (Game game = Game.After(4, 1000, "Hospital_enabled=1", "Doctorman_enabled=1", "Doctorwoman_enabled=1", "population=2400"))
		{
			game.Do("wait 3", "click /Canvas/TitleGUI/start", "wait 2", "click /Canvas/RewardsGUI/close", "wait 20");
			for (int round = 0; round < 2; round++) {
			Offer(game, GameEvent.EVENT_TYPE.INJURED);
			o.WriteLine("H " + (GameObject.Find("/Scenario/Hospital") != null) + " " + (GameObject.Find("/Scenario") != null));
			
			HospitalController hc = GameObject.Find("/Scenario/hospital_entry").GetComponent<HospitalController>();
			o.WriteLine("hospital injured " + (hc.injured == null ? "null" : hc.injured.name));
			GameObject inj = GameObject.Find("/PNJs/Injured"), dm = GameObject.Find("/Agents/Doctorman"), dw = GameObject.Find("/Agents/Doctorwoman");
			o.WriteLine("inj " + inj.transform.position + " dm " + dm.transform.position);
			o.WriteLine(game.Do("click /Canvas/EventGUI/MissionGUI/start", "tap /Agents/Doctorman", "wait 1"));
			Walk(game, dm, 124, 124);
			o.WriteLine(game.Do("tap /Agents/Doctorwoman", "wait 1"));
			o.WriteLine("dw " + dw.GetComponent<AgentController>().selected + " dm " + dm.GetComponent<AgentController>().selected);
			Walk(game, dw, 126, 126.5f);
			o.WriteLine("doctors " + inj.GetComponent<InjuredController>().Doctors.Count);
			Walk(game, dw, 150, 112.5f);
			game.Do("wait 5");
			o.WriteLine(game.Screen + " inj " + inj.activeSelf + " " + inj.transform.position);
			o.WriteLine(game.Do("click /Canvas/EventGUI/RewardGUI/collect", "wait 3") + Game.Coins + " appeal " + PlayerPrefs.GetInt("appeal"));
			o.WriteLine(game.Do("tap /Agents/Doctorwoman", "wait 25"));
			}
		}
	}
}
