/*
 * Lazily created singleton that keeps a registry of activities and a second list of activities
 * that finishAll must skip. Both lists reject duplicates, and membership checks use
 * Activity.Equals, so two entries with the same id count as one.
 */
using System;
using System.Collections.Generic;

public class ActivityManager
{
	protected List<Activity> _activities;
	protected List<Activity> _activities_never_closed;
	
	protected ActivityManager()
	{
		_activities = new List<Activity>();
		_activities_never_closed = new List<Activity>();
	}
	
	protected static ActivityManager _instante = null;
	
	public static ActivityManager getInstance()
	{
		if(_instante == null)
		{
			_instante = new ActivityManager();
		}
		
		return _instante;
	}
	
	public void register(Activity activity)
	{
		if(!_activities.Contains(activity))
		{
			_activities.Add(activity);
		}
	}
	public void unregister(Activity activity)
	{
		if(_activities.Contains(activity))
		{
			_activities.Remove(activity);
		}
	}
	
	public void finishAll(params Activity[] exceptions)
	{
		List<Activity> exceptionsList = new List<Activity>(exceptions);
		// An activity is finished only if it was not passed as an exception, is not already CLOSED
		// and is not on the never-closed list, and finish itself still rejects one that is
		// CLOSING.
		foreach(Activity activity in _activities)
		{
			if(!exceptionsList.Contains(activity) && 
				!activity.state.Equals(Activity.State.CLOSED) &&
				!_activities_never_closed.Contains(activity))
			{
				activity.finish();
			}
		}
	}
	
	public void addActivityToExceptionList(Activity activity)
	{
		if(!_activities_never_closed.Contains(activity))
		{
			_activities_never_closed.Add(activity);
		}
	}
	
	public void removeActivityFromExceptionList(Activity activity)
	{
		if(_activities_never_closed.Contains(activity))
		{
			_activities_never_closed.Remove(activity);
		}
	}
}
