/*
 * WorldObject is the base for anything standing on a tile. It keeps health, sanity, dice and
 * damage reduction, and it stays one unit above the tile in Occupies. Subclasses set the maxima
 * before Start copies them into current values. They override PerformDodge, MakeTurn, OnDodge and
 * EndTurn to take part in combat and turns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class WorldObject : MonoBehaviour
{

    //Basic attributes
    public string ObjName;
    public GameObject UIControl;
    public GameObject Occupies;
    public bool PlayerChar;
    public bool Explodes;
    public int MaxHealth;
    public int Health { get; set; }
    public int MaxSanity;
    public int Sanity { get; set; }
    public int BaseDamageReduction;
    public int DamageReduction { get; set; }
    public bool Destructable;
    public bool AffectedBySanity;
    public int MaxDice;
    public int TotalDice;
    
    public virtual DicePool PerformDodge()
    {
        // The default dodge is one single-face die with a -10 bonus, so once rolled it totals -9,
        // below any attack roll.
        return new DicePool(1, -10, 1, false, new List<int>() { 0 });
    }
    public virtual string UIString()
    {
        string s = "";
        s += ObjName;
        if (this.Destructable)
        {
            s += "\nHealth : " + this.Health + "/" + this.MaxHealth;
        }

        if (this.DamageReduction != 0)
        {
            s += "\nDamage reduction : " + this.DamageReduction;
        }

        if (AffectedBySanity)
        {
            s += "\nSanity : " + this.Sanity + "/" + this.MaxSanity;
        }

        return s;

    }

    virtual protected void Start()
    {
        Health = MaxHealth;
        TotalDice = MaxDice;
        Sanity = MaxSanity;
        DamageReduction = BaseDamageReduction;
        // Occupies must already be assigned; claiming the tile here stops others from moving onto
        // it.
        Occupies.GetComponent<TileCode>().occupied = true;
    }

    virtual protected void OutOfSan()
    {
        // The tile is freed before Destroy so it becomes available at once.
        Occupies.GetComponent<TileCode>().occupied = false;

        Destroy(this.gameObject);
    }


    virtual protected void OutOfHealth()
    {
        Occupies.GetComponent<TileCode>().occupied = false;

        Destroy(this.gameObject);

    }

    virtual public void Select()
    {
        UIControl.GetComponent<GeneralUI>().Select(this.gameObject);
    }

    public void TakeDamage(int damage, bool ignoreDR)
    {
        if (!ignoreDR)
        {
            // Reduction is applied first and the result is floored at 1; 5 damage against DR 3
            // deals 2, and against DR 7 it deals 1.
            damage -= DamageReduction;
        }

        if (damage < 1)
        {
            damage = 1;
        }
        if (this.Destructable)
        {
            Health -= damage;

            if (Health < 1)
            {
                OutOfHealth();
            }
        }


    }

    public void TakeDamage(int sanityDamage)
    {
        // Sanity loss has no reduction or minimum and ignores AffectedBySanity; dropping below 1
        // removes the object.
        Sanity -= sanityDamage;
        if (Sanity < 1)
        {
            OutOfSan();
        }
    }

    public void ResetDR()
    {
        this.DamageReduction = this.BaseDamageReduction;
    }
    void OnMouseDown()
    {
        this.Select();
    }

    // Update is called once per frame
    void Update()
    {
        // Position is rewritten from Occupies every frame, so changing Occupies is enough to move
        // an object.
        gameObject.transform.position = (Occupies.transform.position + Vector3.up);
        
    }

    public virtual void EndTurn()
    {
        // Refills dice and damage reduction; health and sanity are not restored.
        this.DamageReduction = this.BaseDamageReduction;
        this.TotalDice = this.MaxDice;
    }

    public virtual void MakeTurn(GameObject[] Players)
    {
    }

    public virtual void OnDodge(GameObject input)
    {
    }
}
