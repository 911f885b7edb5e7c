/// <summary>
/// State of the run kept across scenes; a new game starts with 6 lives on level 1.
/// </summary>
public static class GameContex
{
	public static int numLifes = 6;
	public static int curLevel = 1;
	public static int nextLevel = 2;
	public static int numScore = 0;
	public static int numCoin = 0;
	public static bool isSupperMario = false;
	public static bool isShooting = false;
	public static bool isShield = false;
}
