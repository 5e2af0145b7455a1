/// <summary>
/// One triangle of a Delauney triangulation: indices of its corners in the point list.
/// </summary>
public struct DelauneyTriangle
{
	public int p1;
	public int p2;
	public int p3;

	public DelauneyTriangle(int p1, int p2, int p3)
	{
		this.p1 = p1;
		this.p2 = p2;
		this.p3 = p3;
	}
}
