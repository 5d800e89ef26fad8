/*
 * Enemy is a Character driven by MakeTurn. Each turn it refreshes itself, finds the nearest player
 * and attacks it with half its dice. It then steps to the reachable free tile closest to that
 * player. Its attacks also cost the target 2 sanity, and dodging an adjacent attacker while
 * holding a melee weapon deals 4 damage back.
 */
using UnityEngine;

public class Enemy : Character
{
    GameObject[] Tiles;
    protected override void Start()
    {
        // Tiles are gathered once at start; tiles added later are never considered.
        Tiles = GameObject.FindGameObjectsWithTag("Tile");

        base.Start();

    }
    public override void MakeTurn(GameObject[] Players)
    {
        int closestDis = int.MaxValue;
        // This is the fallback if Players is empty; distances are measured to one unit above each
        // player.
        GameObject closestPlayer = GameObject.FindGameObjectWithTag("Player");
        //find closet player
        this.EndTurn();

        foreach (GameObject player in Players)
        {
            int tempDis = System.Convert.ToInt32(Vector3.Distance((this.gameObject.transform.position), (player.transform.position + Vector3.up)));

            if (tempDis < closestDis)
            {
                closestDis = tempDis;
                closestPlayer = player;
            }
        }

        //ravel towards the player
        closestDis = int.MaxValue;
        // Only free tiles closer than the remaining movement qualify, and the one nearest the
        // player wins; the current tile is the default.
        GameObject closestTile = this.Occupies;
        foreach (GameObject Tile in Tiles)
        {
            int distToPlayer = System.Convert.ToInt32(Vector3.Distance(closestPlayer.transform.position, Tile.transform.position));
            int distToPoint = System.Convert.ToInt32(Vector3.Distance((this.gameObject.transform.position), Tile.transform.position));
            if (!Tile.GetComponent<TileCode>().occupied && distToPoint < this.move)
            {
                if (distToPlayer < closestDis)
                {
                    closestDis = distToPlayer;
                    closestTile = Tile;
                }
            }
        }
        //attack player
        Debug.Log(this.attack(closestPlayer, this.TotalDice/2, closestPlayer.GetComponent<WorldObject>().PerformDodge()));
        // The attack above uses half the dice rounded down (7 gives 3) and is made before moving,
        // so its range check uses the old position.
        this.MoveChar(closestTile);

        
            
        

    }

    override
    public string UIString()
    {
        return base.UIString() + "\n\n Vicious Counter Each time this character sucsessfully dodges an attack in melee deal 4 damage to the attacker /n/n Horrifying Appearance: on attack reduce the targets sanity by 1";
    }

    override
    public string attack(GameObject Input, int numberOfDice, DicePool defRoll)
    {

        string result = base.attack(Input, numberOfDice, defRoll);
        //only an attack that is made, not refused, has a roll total
        if (result.Contains(" Total : "))
        {
            // This sanity damage ignores damage reduction and Destructable.
            Input.GetComponent<WorldObject>().TakeDamage(2);
        }
        return result;

    }

    public override void OnDodge(GameObject input)
    {
        int range = System.Convert.ToInt32(Vector3.Distance(input.transform.position, this.gameObject.transform.position));
        // The 4 damage is reduced by the attacker's DR but is never below 1.
        if (!this.MainWeapon.IsRanged && range <= 1)
        {
            input.GetComponent<WorldObject>().TakeDamage(4,false);
        }
    }


}
