// Watches an Observable and is told when it changes
public interface Observer
{
	void setObservable(Observable observable);
	void update(Observable observable);
}
