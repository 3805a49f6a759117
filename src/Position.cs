/// <summary>
/// A cell on a card: x is the row and y the column, each 0 to 4.
/// </summary>
public struct Position
{
    public int x;
    public int y;
}
