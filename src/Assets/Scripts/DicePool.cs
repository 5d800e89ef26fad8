/*
 * DicePool holds a dice specification, and after Roll it also holds the individual results and
 * their total in value. Roll must run before value or ToString mean anything, and each call
 * replaces the previous results.
 */
using System.Collections.Generic;
using UnityEngine;

public class DicePool
{
    public int NumberOfDice { get; set; }
    public int Bonus { get; set; }
    public int MaxDieValue { get; set; }
    public bool Explodes { get; set; }
    public List<int> ExplodesOn { get; set; }
    public List<int> Results { get; set; }
    public int value { get; private set; }

    public DicePool(int numberOfDice, int bonus, int max, bool explodes, List<int> explodesOn)
    {
        NumberOfDice = numberOfDice;
        Bonus = bonus;
        MaxDieValue = max;
        Explodes = explodes;
        // Non-positive entries count down from the top face, so 0 becomes MaxDieValue; {0} on a d6
        // explodes on 6.
        ExplodesOn = new List<int>();
        Results = new List<int>();
        foreach (int num in explodesOn)
        {
                if (num > 0)
                {
                    ExplodesOn.Add(num);
                }
                if (num <= 0)
                {
                    ExplodesOn.Add(MaxDieValue - num);
                }
            
        }
        
    }

    private List<int> RollDie()
    {
        // An exploding result adds another die by recursion, and that die can explode too; on a d6
        // exploding on 6, rolls of 6, 6 and 2 give three results for one die.
        int result = UnityEngine.Random.Range(1, MaxDieValue + 1);
        List<int> tempList = new List<int>();
        tempList.Add(result);
        for (int i = 0; i < ExplodesOn.Count; i++)
        {
            if (result == this.ExplodesOn[i] && this.Explodes)
            {
                tempList.AddRange(RollDie());
                break;
            }
        }

        return tempList;
    }

    public int Roll()
    {
        // The bonus is added once per roll, not once per die.
        int result = this.Bonus;
        Results.Clear();
        for (int i = 0; i < this.NumberOfDice; i++)
        {
            Results.AddRange(RollDie());
        }

        //sum dice
        for (int i = 0; i < this.Results.Count; i++)
        {
            result += this.Results[i];
        }

        this.value = result;
        return result;
    }

    override
    public string ToString()
    {
        string result = "";
        for (int i = 0; i < this.Results.Count; i++)
        {
            result += this.Results[i] + ",";
        }
        result += " Total : " + this.value;
        return result;
    }

}
