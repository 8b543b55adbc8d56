/// <summary>
/// An enemy's stats, read from its row of the enemy table.
/// </summary>
public class SDEnemy : SDBasicProperty
{
}
