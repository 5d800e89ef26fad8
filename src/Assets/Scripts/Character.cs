/*
 * Character turns three attributes into a combatant on top of WorldObject. Start derives health,
 * sanity, dice, movement and a weapon damage pool, then calls the base Start, which copies those
 * maxima into the current values. An attack is a contest between the attacker's roll and the
 * defender's dodge roll, and both rolls take their die size from a Skill. Dice spent in attacks
 * and movement spent in MoveChar come back only in EndTurn.
 */
using System.Collections.Generic;
using UnityEngine;

public class Character : WorldObject
{
    //Char attribs
    public int Vitality;
    public int Valour;
    public int Velocity;

    public int move;
    protected int maxMove;
    //Char skills
    public int WeaponSkill;
    public Skill Weapon;
    public int DodgeSkill;
    public Skill Dodge;
    //Weapon Stats
    public string WepName;
    public int WepDamDiceMax;
    public int NumberOfDamDice;
    public int WepDamBonus;
    public bool WepIsRanged;
    public Weapon MainWeapon;
    /// <summary>
    /// DicePool turns the 0 into the pool's top face, so every pool built here explodes on its
    /// highest roll when Explodes is set.
    /// </summary>
    private List<int> ExplodesOn = new List<int>() { 0 };




    protected override void Start()
    {
        Weapon = new Skill(WeaponSkill, "Weapon Skill");
        Dodge = new Skill(DodgeSkill, "Dodge");

        // These must be set before base.Start copies them into current values; e.g. Vitality 2 and
        // Velocity 3 give 40 health, 7 dice and 5 movement.
        MaxHealth = this.Vitality * 20;
        MaxSanity = this.Valour * 20;
        MaxDice = Velocity + 4;
        maxMove = Velocity + 2;
        this.move = this.maxMove;

        // Damage is NumberOfDamDice dice of WepDamDiceMax faces, plus WepDamBonus and Vitality.
        MainWeapon = new Weapon(WepName, WepIsRanged, new DicePool(NumberOfDamDice, WepDamBonus + Vitality, WepDamDiceMax, Explodes, ExplodesOn));


        base.Start();
    }
    public override string UIString()
    {
        string s = base.UIString();
        s += "\nMove : " + this.move + "/" + this.maxMove;
        s += "\nDice : " + this.TotalDice + "/" + this.MaxDice;

        s += "\n\nVitality : " + this.Vitality;
        s += "\nValour : " + this.Valour;
        s += "\nVelocity : " + this.Velocity;

        s += "\n\n" + this.Weapon.ToString();
        s += "\n" + this.Dodge.ToString();
        s += "\n\n" + MainWeapon.ToString();


        return s;
    }
    public override void Select()
    {

        base.Select();
    }
    //Recives a target and number of dice to use attack
    public virtual string attack(GameObject Input, int numberOfDice, DicePool defRoll)
    {
        //Range
        int range = System.Convert.ToInt32(Vector3.Distance((Input.transform.position), this.gameObject.transform.position));
        //too close to use ranged weapon
        if(this.MainWeapon.IsRanged && range <= 1)
        {
            // Range is the rounded distance, so ranged weapons need at least 2 and melee at most
            // 1; refusals spend no dice.
            return ("target is too close to use" + MainWeapon.Name);                
        }
        //too far away to use melee attack
        if(!this.MainWeapon.IsRanged && range > 1)
        {
            return ("target is to far to use " + MainWeapon.Name);
        }
        //if trying to use more dice than character has
        if (numberOfDice > this.TotalDice)
        {
            return ("you do not have enough dice to perform that action");
        }
        //reduce num of dice
        this.TotalDice -= numberOfDice;

        //make roll
        DicePool roll = new DicePool(numberOfDice, 0, Weapon.MaxDieValue(), Explodes, ExplodesOn);
        // The attack pool has no bonus and uses the Weapon skill's die size, e.g. skill 2 rolls
        // d6s.
        roll.Roll();

        string outputString = roll.ToString();

        // Only a strictly higher total hits: the target loses all its dice and takes weapon damage
        // minus its DR. A lower total calls the target's OnDodge, and a tie does neither.
        if(roll.value > defRoll.value)
        {
            //damage delt successfuly
            Input.GetComponent<WorldObject>().TotalDice = 0;
            Input.GetComponent<WorldObject>().TakeDamage(this.MainWeapon.Damage.Roll(),false);

            outputString += " : Damage : " + MainWeapon.Damage.ToString();
        }
        else if(roll.value < defRoll.value)
        {
            //attack dodged 
            Input.GetComponent<WorldObject>().OnDodge(this.gameObject);
        }


        //reduce target dice unabe to fully react to attack
        Input.GetComponent<WorldObject>().TotalDice -= System.Convert.ToInt32(System.Convert.ToDouble(Input.GetComponent<WorldObject>().TotalDice) *0.5);
        
        // Whatever the outcome, the target has lost half its remaining dice, rounded to even by
        // Convert.ToInt32: 5 dice lose 2 and 7 lose 4.
        return outputString;
    }
    public override DicePool PerformDodge()
    {
        // Rolls every remaining die at the Dodge die size without spending any, and returns the
        // pool already rolled.
        DicePool roll = new DicePool(this.TotalDice, 0, Dodge.MaxDieValue(), Explodes, ExplodesOn);
        roll.Roll();
        return roll;
    }
    public void MoveChar(GameObject tileToMove)
    {
        int distance = System.Convert.ToInt32(Vector3.Distance((this.transform.position), tileToMove.transform.position));

        Debug.Log(distance);
        // The cost is the rounded straight-line distance. The move is refused silently if it costs
        // too much or the tile is taken; otherwise the tiles swap ownership and WorldObject.Update
        // moves the object.
        if (this.move >= distance && tileToMove.GetComponent<TileCode>().occupied == false)
        {
            this.Occupies.GetComponent<TileCode>().occupied = false;

            tileToMove.GetComponent<TileCode>().occupied = true;

            this.Occupies = tileToMove;

            this.move -= distance;
        }

    }
    public override void EndTurn()
    {
        base.EndTurn();
        // Movement is refilled after the base refills dice and damage reduction.
        this.move = this.maxMove;
    }

}
