/*
 * Activity that holds at most one observer: attach replaces any earlier observer, and notify
 * passes this activity to it and swallows any exception.
 */
using System;

public abstract class ObservableActivity : Activity, Observable
{
	Observer _observer;
	public virtual void attach(Observer observer)
	{
		_observer = observer;
		_observer.setObservable(this);
	}
	public virtual void dettach(Observer observer)
	{
		if(_observer.Equals(observer))
		{
			_observer = null;
		}
	}
	public virtual void notify()
	{
		try
		{
			_observer.update(this);
		}
		catch(Exception)
		{
		}
	}
}
