/*
 * Base for scene components that run a simple open/close lifecycle, kept in _state, with a
 * separate running/frozen flag. Subclasses call init and finish, which refuse a call that would
 * repeat the current direction. Every change goes through setState or setCondition, so the iState
 * and iCondition strings stay in step for viewing in the inspector.
 */
using UnityEngine;

public abstract class Activity : MonoBehaviour
{
	protected static int _count = 0 ;
	public enum State
	{
		OPENING,
		OPENED,
		CLOSING,
		CLOSED

	}
	public enum Condition
	{
		RUNNING,
		FROZEN
	}
	
	protected State _state = State.CLOSED;
	protected Condition _condition;
	/// <summary>
	/// This initialiser runs once per instance, so each activity of any subclass takes the next
	/// number from the one shared static counter (0, 1, 2 and so on), and Equals compares these
	/// ids.
	/// </summary>
	protected int _id = _count++;
	
	
	//  vars para inspector
	public string iState 		= "CLOSED" ;
	public string iCondition 	= "RUNNING";
	
	public State state
	{
		get
		{
			return _state;
		}
	}
	public Condition condition
	{
		get
		{
			return _condition;
		}
	}
	protected State setState
	{
		get
		{
			return _state;
		}
		set
		{
			_state = value;
			iState =   _state.ToString();
		}
	}
	protected Condition setCondition
	{
		get
		{
			return _condition;
		}
		set
		{
			_condition = value;
			iCondition =   _condition.ToString();
		}
	}
	
	
	
	public int id
	{
		get
		{
			return _id;
		}
	}
	
	/// <summary>
	/// Returns the runtime type's full name, so a subclass Foo gives "Foo" rather than the object's
	/// own name.
	/// </summary>
	public string name
	{
		get
		{
			return this.GetType().ToString();
		}
	}
	
	public static void moveToActivitiesGroup(Activity activity)
	{
		GameObject activitiesGroup = GameObject.Find("Activities");
		
		if (activitiesGroup == null)
		{
			activitiesGroup = new GameObject("Activities");
		}
		// Reparents the activity under one root named "Activities", which is created on first use,
		// so all activities sit together in the hierarchy.
		activity.transform.parent = activitiesGroup.transform;
	}
	
	public virtual bool init()
	{
		// Only a CLOSED or CLOSING activity may start opening, and otherwise it returns false so
		// an overriding caller can skip its own setup.
		if(_state == State.OPENED || _state == State.OPENING)
		{
			return false;
		}
		setState = State.OPENING;
		
		return true;
	}
	public virtual bool finish()
	{
		if(_state == State.CLOSING || _state == State.CLOSED)
		{
			return false;
		}
		setState = State.CLOSING;
		
		return true;
	}
	
	public virtual void freeze()
	{
		setCondition = Condition.FROZEN;
	}
	public virtual void unfreeze()
	{
		setCondition = Condition.RUNNING;
	}
	
	// to find a activity, sinceit is unique
	public override bool Equals(object obj)
	{
		if(obj == null)
		{
			return false;
		}
		
		Activity activity = obj as Activity;
		
		if((System.Object)activity == null)
		{
			return false;
		}
		
		return _id.Equals(activity.id);
	}
	
	public override int GetHashCode()
	{
		return base.GetHashCode();
	}
	
	
}
