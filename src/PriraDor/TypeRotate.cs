/*
 * The two rotation directions, left and right.
 */
namespace PriraDor
{
	public enum TypeRotate
	{
		ROTATE_LEFT,
		ROTATE_RIGHT
	}
}
