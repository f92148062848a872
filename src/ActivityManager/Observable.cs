// Tells its Observer when it changes
public interface Observable
{
	void attach(Observer observer);
	void dettach(Observer observer);
	void notify();
}
