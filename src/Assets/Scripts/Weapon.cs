/*
 * Weapon pairs a name and a ranged flag with a damage DicePool; ToString shows the pool as, for
 * example, 2d6+3 melee.
 */
using UnityEngine;

public class Weapon
{
    public string Name { get; set; }
    public DicePool Damage { get; set; }
    public bool IsRanged { get; set; }

    public Weapon(string name, bool isRanged, DicePool damage)
    {
        Damage = damage;
        IsRanged = isRanged;
        Name = name;
    }

    override
    public string ToString()
    {
        string s = Name;
        s = s + " Damage " + this.Damage.NumberOfDice + "d" + this.Damage.MaxDieValue + "+" + this.Damage.Bonus;
        if (IsRanged)
        {
            s += " ranged";
        }
        else
        {
            s += " melee";
        }

        return s;
    }



}
