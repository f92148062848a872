using UnityEngine;

public class DoctorController : MonoBehaviour {

	public  AgentController doctor_agent;

	public 	GameObject 			vaccine;		//objeto 3D de la vacuna

	public  AnimationController anim;

	void OnEnable()
	{
		doctor_agent.OnChangeObject += changeObject;
	}

	void OnDisable()
	{
		doctor_agent.OnChangeObject -= changeObject;
	}

	void Awake()
	{
		// Set in Awake so the subscription in OnEnable has an agent to attach to.
		doctor_agent = GetComponent<AgentController>();
		anim = GetComponent<AgentController>().agent_route.animation_controller;

		VaccineHide();
	}

	public void LitterTaken()
	{
		// Sending the agent to its own position ends its current movement.
		GetComponent<AgentController>().GoTo(transform.position);

		anim.b_taking_object = true;
		GetComponent<AgentController>().agent_route.animation_controller.IdleAnim();
	}

	/// <summary>
	/// Shows the vaccine model only while the selected object is "vaccine".
	/// </summary>
	public void changeObject()
	{
		if (doctor_agent.selected_object.name == "vaccine") 
		{
			VaccineTaken();
		}
		else if (vaccine.activeSelf)
		{
			VaccineHide();
		}
	}


	//método que llama el agente cuando compra algo.
	//Activa el objeto 3D y cambia el estado al agente para reflejarlo en la animación
	public void VaccineTaken()
	{
		vaccine.SetActive(true);
		anim.b_taking_object = true;
	}

	public void VaccineHide()
	{
		vaccine.SetActive(false);
		anim.b_taking_object = false;
	}

}
