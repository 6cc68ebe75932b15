/// <summary>
/// A board coordinate: x to the right, y up.
/// </summary>
public struct int2
{
	public int x;
	public int y;

	public int2(int _x, int _y)
	{
		x = _x;
		y = _y;
	}

	/// <summary>
	/// True when the coordinate lies within the bounds, both ends included.
	/// </summary>
	public bool IsItHit(int minX, int minY, int maxX, int maxY)
	{
		return x >= minX && x <= maxX && y >= minY && y <= maxY;
	}

	public static int2 operator +(int2 a, int2 b) { return new int2(a.x + b.x, a.y + b.y); }
	public static int2 operator -(int2 a, int2 b) { return new int2(a.x - b.x, a.y - b.y); }
	public static int2 operator *(int2 a, int k) { return new int2(a.x * k, a.y * k); }
	public static bool operator ==(int2 a, int2 b) { return a.x == b.x && a.y == b.y; }
	public static bool operator !=(int2 a, int2 b) { return !(a == b); }

	public override bool Equals(object obj) { return obj is int2 && this == (int2)obj; }
	public override int GetHashCode() { return x * 1000 + y; }
	public override string ToString() { return "(" + x + ", " + y + ")"; }
}
