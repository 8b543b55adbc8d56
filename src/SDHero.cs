/// <summary>
/// A knight's stats, as shown in the hero panels and used by the battle unit.
/// </summary>
public class SDHero : SDBasicProperty
{
}
