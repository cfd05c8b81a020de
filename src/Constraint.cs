/// <summary>
/// A spring between a point and the point at index.
/// </summary>
public class Constraint
{
	public int index;
	public float restDistance;
	public float strength;

	public Constraint(int index, float restDistance, float strength)
	{
		this.index = index;
		this.restDistance = restDistance;
		this.strength = strength;
	}
}
